// Stand-in for UnityEngine.UI: buttons, images and texts without drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Button : Behaviour {
		/// <summary>
		/// Holds only listeners added in code; Unity's event also calls persistent ones.
		/// </summary>
		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener (Action call) { listeners.Add(call); }
			public void Invoke () { foreach(Action call in listeners.ToArray()) call(); }
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Image : Behaviour { public Sprite sprite; }
	public class Text : Behaviour { public string text; }
}
