/*
 * Hides its GameObject once it has stayed active past 0.7 seconds, then resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class increaseNumberUI : MonoBehaviour
{
    private float t = 0f;

    void Update()
    {
        t = t + Time.deltaTime;
        if (t > 0.7f)
        {
            t = 0f;
            this.gameObject.SetActive(false);
        }
    }
}
