/*
 * Sways a reed: it waits 1 or 2 seconds, eases toward a random Z angle within plus or minus
 * moveRange for one second, then picks a new angle and a new wait.
 */
using UnityEngine;

public class ReedIdleAni : MonoBehaviour {
    
    float t = 0;
    float CD;
    public float speed;
    public float moveRange;
    Quaternion destination;

    // Use this for initialization
    void Start ()
    {
        // Random.Range with int arguments excludes the upper bound, so CD is 1 or 2.
        CD = Random.Range(1, 3);
        destination = Quaternion.Euler(0, 0, Random.Range(-moveRange, moveRange));
    }
	
	// Update is called once per frame
	void Update () {
        randomMovement();
	}
    
    private void randomMovement()
    {
        t += Time.deltaTime;
        if(t > CD)
        {
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, destination, speed * Time.deltaTime);
            if(t > CD + 1)
            {
                destination = Quaternion.Euler(0, 0, Random.Range(-moveRange, moveRange));
                CD = Random.Range(1, 3);
                t = 0;
            }
        }
    }
}
