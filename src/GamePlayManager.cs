/*
 * Runs the gameplay scene. GamePlayManager holds the score, health, current level and game state,
 * and SetStateGame shows one dialog from StatesGame while freezing time. ButtonGamePlay buttons
 * resume time, then either reload a scene or return to Play. The Health and Score setters refresh
 * their labels, and health reaching zero forces game over. Other scripts reach the manager through
 * the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ButtonGamePlay : MonoBehaviour {

	public ButtonManager _button;

	void Start () {
		GetComponent<Button>().onClick.AddListener(() =>{
			// Time scale is reset first because every dialog state sets it to 0.
			Time.timeScale = 1;
			switch(_button) {
				case ButtonManager.btnHome : AutoFade.LoadLevel(0,0.2f,0.2f,Color.white); break;
				case ButtonManager.btnReplay : Application.LoadLevel(Application.loadedLevel); break;
				// Next saves the incremented level and the current score, and Start reads both
				// back after the reload.
				case ButtonManager.btnNext : PlayerPrefs.SetInt(Global._pf_current_level, PlayerPrefs.GetInt(Global._pf_current_level) + 1);
					PlayerPrefs.SetInt(Global._pf_score, GamePlayManager.Instance.score);
					Application.LoadLevel(Application.loadedLevel); break;
				case ButtonManager.btnPlay : GamePlayManager.Instance.SendMessage("SetStateGame", StateGame.Play, SendMessageOptions.DontRequireReceiver);break;
			}
		});
	}
}

public class GamePlayManager : MonoBehaviour {

	public static GamePlayManager Instance;
	public GameObject[] StatesGame;
	public GameObject go_target;
	public GameObject go_coin;
	public GameObject go_hieuungno;
	public GameObject go_danno;
	public int score;
	public int level;
	private float health;
	private float full_health;

	public Text txt_score;
	public Text txt_level;
	public Text txt_health;

	public Button btn_pause;

	public GameObject managerpool;
	public GameObject go_player;
	public Transform taysung;
	public ChangeGun _gun;

	public StateGame _state;
	public GameObject[] items;
	public bool loadboss = true;

	public float Health { get { return health; } set { 
			// Clamped to 0..full_health. With full_health at 100, a health of 73.6 shows as "73%".
			health = Mathf.Clamp(value, 0, full_health);
			txt_health.text = string.Format("{0}%", (int)(health * 100 / full_health));
			// Game over triggers only at exactly zero, which the clamp above makes reachable.
			if(health == 0) SetStateGame(StateGame.GameOver);
		} 
	}

	public int Score { 
		get { return score; } 
		set { 
			// Negative totals are stored as 0.
			score = Mathf.Max(value, 0);
			txt_score.text = string.Format("{0}", score);
		} 
	}

	void Awake () { Instance = this; }

	void Start () {
		cls_public.ShowAdmodFull();
		btn_pause.onClick.AddListener(() =>{
			btn_pause.enabled = false;
			SetStateGame(StateGame.Pause);
		});
		go_target.SetActive(false);
		// The score carries over between levels through the value saved by the Next button.
		score = PlayerPrefs.GetInt(Global._pf_score);
		level = PlayerPrefs.GetInt(Global._pf_current_level);
		txt_score.text = string.Format("{0}", score);
		// The level is padded to two digits, so 7 shows as 07.
		txt_level.text = string.Format(Global._str_level, level.ToString().PadLeft(2, '0'));
		SetStateGame(StateGame.Play);
		// full_health must be set before Health, because the setter clamps to it and divides by
		// it.
		full_health = 100;
		Health = full_health;
		Player.Instance.ChangeItems(0);
	}

	void Update () {
		// Escape while paused returns to scene 0. Otherwise it pauses the game.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(_state == StateGame.Pause) {
				Time.timeScale = 1;
				AutoFade.LoadLevel(0, 0.1f, 0.1f, Color.gray);
			}
			else SetStateGame(StateGame.Pause);
		} 

		if(_state != StateGame.Play) return; //neu co dialog

		Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		target.z = 0;
		// The aim marker stays put while the pointer is within 2.5 units of taysung.
		if(Vector3.Distance(target, taysung.position) < 2.5f) return;
		go_target.transform.position = target;

		if(Input.GetMouseButtonDown(0)) go_target.SetActive(true);
		if(Input.GetMouseButtonUp(0)) go_target.SetActive(false);
	}
	/// <summary>
	/// Play hides every dialog and leaves time as it is. Other states show StatesGame[0] for game
	/// over, [1] for next level or [2] for pause, then set timeScale to 0.
	/// </summary>
	void SetStateGame(StateGame pr_state) {
		_state = pr_state;
		if(pr_state == StateGame.Play) {
			btn_pause.enabled = true;
			foreach(GameObject o in StatesGame) o.SetActive(false);
			return;
		} else for(int i = 0; i < StatesGame.Length; i++) StatesGame[i].SetActive(false);
		switch(pr_state) {
			case StateGame.Pause :
				StatesGame[2].SetActive(true);
				break;
			case StateGame.NextLevel :
				GameObject go_next = StatesGame[1];
				go_next.SetActive(true);
				go_next.transform.FindChild("Score").GetComponent<Text>().text = string.Format("Score: {0}", score);
				// The best score is saved before it is displayed and before the upload.
				int best2 = Mathf.Max(PlayerPrefs.GetInt(Global._pf_max_score), score);
				PlayerPrefs.SetInt(Global._pf_max_score, best2);
				go_next.transform.FindChild("BestScore").GetComponent<Text>().text = string.Format("Best Score: {0}", best2);
				UpHightScore();
				break;
			case StateGame.GameOver :
				cls_public.ShowAdmodFull();
				GameObject go_over = StatesGame[0];
				go_over.SetActive(true);
				go_over.transform.FindChild("Score").GetComponent<Text>().text = string.Format("Score: {0}", score);
				int best = Mathf.Max(PlayerPrefs.GetInt(Global._pf_max_score), score);
				PlayerPrefs.SetInt(Global._pf_max_score, best);
				go_over.transform.FindChild("BestScore").GetComponent<Text>().text = string.Format("Best Score: {0}", best);
				UpHightScore();
				break;
		}
		Time.timeScale = 0;
	}
	/// <summary>
	/// Fills Global.url_up with the score, the name (Player when empty), the device identifier, the
	/// email and Global.id, then sends it as a web request. The coroutine waits for the request but
	/// never reads the reply.
	/// </summary>
	void UpHightScore() {
		string url_final;
		string email = cls_public.getEmail();
		string name = cls_public.getName();
		if(string.IsNullOrEmpty(name)) name = "Player" ;
		url_final = string.Format(Global.url_up, score, name, SystemInfo.deviceUniqueIdentifier, email, Global.id);
		StartCoroutine(PostHightScore(url_final));
	}
	IEnumerator PostHightScore(string _url) {
		WWW hs_get = new WWW(_url);
		yield return hs_get;
	}
}
