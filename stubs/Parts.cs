// Stand-in for the Unity engine's input, camera, renderers, sound, animation, 2D physics, saved data and web request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool wasHeld, down, up;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		public static void Press (KeyCode key) { pressed.Add(key); }
		internal static void BeginFrame () {
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
			keys = pressed;
			pressed = new HashSet<KeyCode>();
		}
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
	}

	// A 960 x 540 screen over a view 10 units high.
	public class Camera : Behaviour {
		public static Camera main;
		void Awake () { main = this; }
		public Vector3 ScreenToWorldPoint (Vector3 p) { return transform.position + new Vector3(p.x - 480, p.y - 270) / 54f; }
	}

	public class Sprite : Object { public Sprite (string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip (string name) { this.name = name; } }
	public class SpriteRenderer : Behaviour { public Sprite sprite; public Color color = Color.white; }
	public class TextMesh : Behaviour { public string text; }
	public class RectTransform : Component { public Vector2 sizeDelta; }

	// The sound device's stand-in: each sound is one line.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public void PlayOneShot (AudioClip clip) { Console.WriteLine("sound {0} volume {1}", clip == null ? "none" : clip.name, volume); }
	}

	// Each state plays `length` seconds, then its events call methods by name like clip events, and it loops.
	public class Animator : Behaviour {
		public float length = 1;
		public Dictionary<int, (string method, object value)[]> events = new Dictionary<int, (string, object)[]>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		float played;
		void OnEnable () { ints.Clear(); played = 0; }
		public int GetInteger (string name) { return ints.GetValueOrDefault(name); }
		public void SetInteger (string name, int value) {
			if(GetInteger(name) != value) played = 0;
			ints[name] = value;
		}
		void Update () {
			played += Time.deltaTime;
			if(played < length) return;
			played -= length;
			if(events.TryGetValue(GetInteger("state"), out var list)) foreach(var e in list) gameObject.SendMessage(e.method, e.value);
		}
	}

	public class Rigidbody2D : Behaviour {
		public Vector2 velocity;
		public float drag;
		void Update () {
			transform.position += (Vector3)velocity * Time.deltaTime;
			velocity = velocity * Mathf.Clamp(1 - drag * Time.deltaTime, 0, 1);
		}
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
		internal bool Overlaps (Collider2D o) {
			Vector3 d = transform.position - o.transform.position;
			return Math.Abs(d.x) * 2 < size.x + o.size.x && Math.Abs(d.y) * 2 < size.y + o.size.y;
		}
	}

	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static string loaded;
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values () {
			if(loaded != path) {
				loaded = path;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return values;
		}
		static void Set (string key, string value) {
			Values()[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
		public static bool HasKey (string key) { return Values().ContainsKey(key); }
		public static int GetInt (string key) { return (int)GetFloat(key); }
		public static float GetFloat (string key) { return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0; }
		public static void SetInt (string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat (string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; } }
	}

	public static class Application {
		public static (string name, Action build)[] scenes;
		public static int loadedLevel = -1;
		internal static int next = -1;
		public static void LoadLevel (int index) { next = index; }
		public static void LoadLevel (string name) { next = Array.FindIndex(scenes, s => s.name == name); }
	}

	public class WWW {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		Task<HttpResponseMessage> request;
		public WWW (string url) { request = client.GetAsync(url); }
		public bool isDone { get { return request.IsCompleted; } }
	}
}
