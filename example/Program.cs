using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part: loads scene 0, then plays the commands read from standard input.
public static class Program {

	public static void Main () {
		Scenes.Register();
		string line;
		while((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Command (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line);
		switch(w[0]) {
			case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2])); Engine.Step(); break;
			case "down": case "up": Input.mouseHeld = w[0] == "down"; Engine.Step(); break;
			case "key": Input.Press(Enum.Parse<KeyCode>(w[1])); Engine.Step(); break;
			case "click": Click(w[1]); Engine.Step(); break;
			case "drag": LevelManager.instance.content.localPosition += new Vector3(float.Parse(w[1]), 0); break;
			case "wait": for(int i = 0; i < float.Parse(w[1]) * 60; i++) Engine.Step(); break;
			case "show": Show(); break;
		}
	}

	static void Click (string name) {
		Button button = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
		if(button == null || !button.enabled) Console.WriteLine("click {0} does nothing: no active enabled button", name);
		else button.onClick.Invoke();
	}

	static string Path (Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

	public static void Show () {
		Console.WriteLine("scene {0} timeScale {1}", Application.loadedLevel, Time.timeScale);
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
			SpriteRenderer r = o.GetComponent<SpriteRenderer>();
			Image image = o.GetComponent<Image>();
			if(text == null && r == null && image == null) continue;
			Console.Write("  {0} at {1}", Path(o.transform), o.transform.position);
			if(text != null) Console.Write(" \"{0}\"", text);
			if(r != null) Console.Write(" sprite {0}{1}", r.sprite?.name, r.color.g < 1 ? " red" : "");
			if(image != null) Console.Write(" image {0}{1}", image.sprite?.name, image.enabled ? "" : " (hidden)");
			if(o.GetComponent<Button>() is Button b && !b.enabled) Console.Write(" (disabled)");
			if(o.GetComponent<RectTransform>() is RectTransform rect) Console.Write(" size {0} scale {1}", (Vector3)rect.sizeDelta, o.transform.localScale);
			if(o.transform.rotation.z != 0) Console.Write(" angle {0:0}", o.transform.rotation.z);
			Console.WriteLine();
		}
	}
}
