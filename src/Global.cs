using UnityEngine;

public static class Global {
	public const string _pf_current_level = "current_level";
	public const string _pf_max_level = "max_level";
	public const string _pf_score = "score";
	public const string _pf_max_score = "max_score";
	public const string _pf_sound = "sound";
	public const string _str_level = "Level {0}";
	// The high-score server; SCORE_URL points it elsewhere. {0} score, {1} name, {2} device, {3} email, {4} id.
	public static string url_up = System.Environment.GetEnvironmentVariable("SCORE_URL") ?? "http://localhost:8080/score?score={0}&name={1}&device={2}&email={3}&id={4}";
	public static string id = "1";
}

public enum StateGame { Play, Pause, NextLevel, GameOver }
public enum Pool { BulletPlayer, Coin, Boss, BulletBoss }
public enum ButtonManager { btnHome, btnReplay, btnNext, btnPlay }
public enum IDScene { LevelSelect = 0, GamePlay = 1 }
