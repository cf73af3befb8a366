// Stand-in for the LeanTween and iTween libraries: linear tweens in game time.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType { once, linear }

public class LTDescr {
	internal float delay;
	internal Action complete;
	internal LeanTweenType loop;
	public LTDescr setDelay (float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete (Action complete) { this.complete = complete; return this; }
	public LTDescr setLoopType (LeanTweenType loop) { this.loop = loop; return this; }
}

public static class LeanTween {
	public static LTDescr moveLocalX (GameObject go, float to, float time) {
		return Tween(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, s => new Vector3(to, s.y, s.z));
	}

	public static LTDescr move (GameObject go, Vector3 to, float time) {
		return Tween(go, time, () => go.transform.position, v => go.transform.position = v, s => to);
	}

	// The start is taken after the delay; a loop type other than once starts over from it for ever.
	static LTDescr Tween (GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) {
		var d = new LTDescr();
		float played = 0;
		Vector3? start = null;
		Engine.Run(go, () => {
			played += Time.deltaTime;
			if(played < d.delay) return true;
			start = start ?? get();
			float t = Mathf.Clamp((played - d.delay) / time, 0, 1);
			set(Vector3.Lerp(start.Value, end(start.Value), t));
			if(t < 1) return true;
			if(d.loop != LeanTweenType.once) {
				played = d.delay;
				return true;
			}
			d.complete?.Invoke();
			return false;
		});
		return d;
	}
}

public static class iTween {
	public enum LoopType { pingPong }
	public enum EaseType { linear }

	public static Hashtable Hash (params object[] args) {
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Scales linearly to the target and back again while the object is active.
	public static void ScaleTo (GameObject go, Hashtable args) {
		Vector3 from = go.transform.localScale, to = (Vector3)args["scale"];
		float time = Convert.ToSingle(args["time"]), played = 0;
		Engine.Run(go, () => {
			if(!go.activeInHierarchy) return true;
			played += Time.deltaTime;
			float t = played / time % 2;
			go.transform.localScale = Vector3.Lerp(from, to, t > 1 ? 2 - t : t);
			// Any looptype key keeps the scale going back and forth whatever its value, and no
			// easetype is read, whereas iTween applies the loop type and ease type it is given.
			return args.ContainsKey("looptype") || played < time;
		});
	}
}
