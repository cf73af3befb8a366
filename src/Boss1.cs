/*
 * Boss that drifts left at half its speed value per second.
 */
using UnityEngine;

public class Boss1 : Boss {

	private void Update () {
		transform.position += Vector3.left * Time.deltaTime/2f * speed;
	}
}
