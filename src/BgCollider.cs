/*
 * Deactivates any object whose tag contains "bullet" when it enters this trigger.
 */
using UnityEngine;
using System.Linq;
public class BgCollider : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		GameObject go = other.gameObject;
		if(go.tag.Contains("bullet")) {
			go.SetActive(false);
		}
	}
}
