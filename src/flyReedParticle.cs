/*
 * Each frame moves the object 5 * deltaTime of the remaining way toward collectPowerPoint.
 */
using UnityEngine;

public class flyReedParticle : MonoBehaviour {

    [SerializeField]
    private Transform collectPowerPoint;

	void Update () {
        this.transform.position = Vector3.Lerp(this.transform.position, collectPowerPoint.position, 5f * Time.deltaTime);
	}
}
