/*
 * Turns the bullet each frame to face along its Rigidbody2D velocity, taking atan2 of the velocity
 * in degrees.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour {

	private Rigidbody2D rigid;

	void Awake () {
		rigid = GetComponent<Rigidbody2D>();
	}

	void Update () {
		Vector3 v = rigid.velocity;
		float angle_quay = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.AngleAxis(angle_quay, Vector3.forward);
	}
}
