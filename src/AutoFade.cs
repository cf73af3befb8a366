using UnityEngine;

public class AutoFade : MonoBehaviour {

	private string level_name;
	private int level_id;

	/// <summary>
	/// Loads the level once the fade-out time has passed in game time. Drawing the fade is the
	/// renderer's work.
	/// </summary>
	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color) {
		Fade(fadeOutTime).level_name = level;
	}

	public static void LoadLevel (int level, float fadeOutTime, float fadeInTime, Color color) {
		Fade(fadeOutTime).level_id = level;
	}

	static AutoFade Fade (float fadeOutTime) {
		AutoFade fade = new GameObject("AutoFade").AddComponent<AutoFade>();
		fade.Invoke("Load", fadeOutTime);
		return fade;
	}

	void Load () {
		if(level_name != null) Application.LoadLevel(level_name);
		else Application.LoadLevel(level_id);
	}
}
