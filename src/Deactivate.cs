/*
 * SetActivate deactivates this object and turns nothing on.
 */
using UnityEngine;

public class Deactivate : MonoBehaviour {

	public void SetActivate () {
		gameObject.SetActive(false);
	}
}
