/*
 * Level-select screen. LevelManager records the highest reached level and keeps the scrolled
 * content within its bounds. Each ButtonLevel styles itself as locked, passed or current by
 * comparing with that level. A first click moves the shared select marker onto the button, and a
 * second click on the same button saves the level and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ButtonLevel : MonoBehaviour {
	public int level;
	public bool daulau;
	private Button btn;
	/// <summary>
	/// Reads LevelManager.instance here, so LevelManager's Awake must run before this one.
	/// </summary>
	private void Awake() {
		int max_level = LevelManager.instance.level;
		btn = GetComponent<Button>();
		if(!GetComponent<AudioSource>()) gameObject.AddComponent<AudioSource>();
		btn.onClick.AddListener(() =>{
			Select();
		});
		if(daulau) {
			transform.GetChild(1).GetComponent<Image>().sprite = LevelManager.instance.daulau;
		}
		// Levels above the reached one are locked and made unclickable. A daulau button shows its
		// daulau child image only while it is locked.
		if(level > max_level) { //khoa
			if(!daulau) GetComponent<Image>().sprite = LevelManager.instance.button3;
			btn.enabled = false;
		} else {//mo
			if(!daulau)
				GetComponent<Image>().sprite = level != max_level ? LevelManager.instance.button1 : LevelManager.instance.button2;
			else transform.GetChild(1).GetComponent<Image>().enabled = false;
		}
		// Locked levels show no number.
		if(GetComponentInChildren<Text>()) GetComponentInChildren<Text>().text = level <= LevelManager.instance.level ? level.ToString() : string.Empty;
	}

	void Select() {
		LevelManager.instance.select.SetActive(true);
		LevelManager.instance.select.GetComponent<RectTransform>().sizeDelta = !daulau ? Vector3.one * 60 : Vector3.one * 85;
		LevelManager.instance.select.transform.position = transform.position;
		// select_level is updated only after this check, so the first click on a button marks it
		// and a second click starts the level.
		if(level == LevelManager.instance.select_level) {
			SelectLevel();
		} else {
			SoundManager.Instance.PlayOneShot(GetComponent<AudioSource>(), SoundManager.Instance.btnclick);
		}
		LevelManager.instance.select_level = level;
	}

	void SelectLevel() {
		SoundManager.Instance.PlayOneShot(GetComponent<AudioSource>(), SoundManager.Instance.napdan);
		// GamePlayManager reads this saved level when the game scene loads.
		PlayerPrefs.SetInt(Global._pf_current_level, level);
		AutoFade.LoadLevel(IDScene.GamePlay.ToString(), 2, 1, Color.gray);
	}

}

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;

	public Sprite button1;
	public Sprite button2;
	public Sprite button3;
	public Sprite button4;
	public Sprite daulau;
	public int level = 1;
	public Transform content;
	public float x1;
	public float x2;
	public int select_level;
	public GameObject select;

	private void Awake() {
		instance = this;

		// With no saved max level, the current level starts at 1. The max level then becomes the
		// larger of the two, so finishing a level raises it.
		if(!PlayerPrefs.HasKey(Global._pf_max_level)) PlayerPrefs.SetInt(Global._pf_current_level, 1);
		PlayerPrefs.SetInt(Global._pf_max_level, Mathf.Max(PlayerPrefs.GetInt(Global._pf_max_level), PlayerPrefs.GetInt(Global._pf_current_level)));

		x2 = 0;
		x1 = -700;
		select.SetActive(false);
		level = PlayerPrefs.HasKey(Global._pf_max_level) ? PlayerPrefs.GetInt(Global._pf_max_level) : 1;

		// The select marker pulses, shrinking by 0.3 and growing back, in a half-second ping-pong.
		iTween.ScaleTo(select, iTween.Hash("scale",select.transform.localScale - Vector3.one * 0.3f,"time",0.5f, "LoopType", iTween.LoopType.pingPong, "EaseType", iTween.EaseType.linear));
	}

	private void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) Application.LoadLevel(0);
		// Content dragged past x2 (0) or x1 (-700) eases back toward that edge each frame.
		if(content.localPosition.x > x2) content.transform.localPosition = Vector3.Lerp(content.transform.localPosition, new Vector3(x2, content.transform.localPosition.y), Time.deltaTime * 2);
		if(content.localPosition.x < x1) content.transform.localPosition = Vector3.Lerp(content.transform.localPosition, new Vector3(x1, content.transform.localPosition.y), Time.deltaTime * 2);
	}
}
