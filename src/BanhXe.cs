/*
 * Spins this object clockwise about Z at 60 degrees per second.
 */
using UnityEngine;

public class BanhXe : MonoBehaviour {

	float angle;
	void Update () {
		if(angle > 360) angle = 0;
		angle += Time.deltaTime * 60;
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angle));
	}
}
