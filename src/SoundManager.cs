using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;
	public AudioClip btnclick;
	public AudioClip napdan;
	public AudioClip sungno;

	void Awake () {
		Instance = this;
		// Nothing else sets the sound volume, so the first launch saves full volume.
		if(!PlayerPrefs.HasKey(Global._pf_sound)) PlayerPrefs.SetFloat(Global._pf_sound, 1);
	}

	public void PlayOneShot (AudioSource source, AudioClip clip) {
		source.volume = PlayerPrefs.GetFloat(Global._pf_sound);
		source.PlayOneShot(clip);
	}
}
