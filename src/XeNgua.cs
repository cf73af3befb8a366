/*
 * Holds the audio source that other scripts play effects through, with its volume taken from saved
 * settings. Each boss bullet hit costs 3 health and disables that bullet.
 */
using UnityEngine;
using System.Linq;

public class XeNgua : MonoBehaviour {

	public static XeNgua Instance;
	public GameObject[] banhxe;
	public AudioSource _audio;
	void Awake() {
		Instance = this;
		_audio = GetComponent<AudioSource>();
		_audio.volume = PlayerPrefs.GetFloat(Global._pf_sound);
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag.Contains("bulletboss")) {
			GamePlayManager.Instance.Health -= 3;
			other.gameObject.SetActive(false);
		}
	}
}
