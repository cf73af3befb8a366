/*
 * Player weapon selection. ChangeItems plays a reload sound and shows the gun sprite for the
 * index, kept within Guns' range. It also sets the global firing mode that Gun reads.
 */
using UnityEngine;
public enum ChangeGun {
	Gun1,
	Gun2,
	Gun3
}
public class Player : MonoBehaviour {
	public static Player Instance;

	public SpriteRenderer sprite_taysung;
	internal int id_gun;
	public Sprite[] Guns;

	void Awake () { Instance = this; }

	public void ChangeItems(int value) {
		if(SoundManager.Instance) XeNgua.Instance._audio.PlayOneShot(SoundManager.Instance.napdan);
		id_gun = Mathf.Clamp(value, 0, Guns.Length-1);
		sprite_taysung.sprite = Guns[id_gun];
		GamePlayManager.Instance._gun = (ChangeGun)value;
	}
}
