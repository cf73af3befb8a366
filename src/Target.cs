/*
 * On Start, keeps a reference to its first child object.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	
	private GameObject soi;

	void Start () {
		soi = transform.GetChild(0).gameObject;
	}

}
