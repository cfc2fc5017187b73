// Stand-in for the Unity engine's UI, events, animator, audio, GUI and 2D assets (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> oyentes = new List<UnityAction> ();
		public void AddListener (UnityAction call) { oyentes.Add (call); }
		public void Invoke () { foreach (UnityAction a in oyentes.ToArray ()) { a (); } }
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> oyentes = new List<UnityAction<T0>> ();
		public void AddListener (UnityAction<T0> call) { oyentes.Add (call); }
		public void Invoke (T0 arg0) { foreach (UnityAction<T0> a in oyentes.ToArray ()) { a (arg0); } }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}

namespace UnityEngine.EventSystems {
	using UnityEngine.Events;

	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	public class EventTrigger : Behaviour {
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry {
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent ();
		}
		public List<Entry> triggers = new List<Entry> ();

		/// <summary>Runs the PointerClick entries.</summary>
		public virtual void OnPointerClick (PointerEventData eventData) {
			foreach (Entry e in triggers.ToArray ()) {
				if (e.eventID == EventTriggerType.PointerClick) { e.callback.Invoke (eventData); }
			}
		}
	}
}

namespace UnityEngine {

	public struct AnimatorStateInfo {
		internal string estado;
		public bool IsName (string name) { return estado == name; }
	}

	/// <summary>Holds the last state played and the bool parameters.</summary>
	public class Animator : Behaviour {
		string estado = string.Empty;
		readonly Dictionary<string, bool> booleanos = new Dictionary<string, bool> ();
		public void Play (string stateName) { estado = stateName; }
		public void SetBool (string name, bool value) { booleanos[name] = value; }
		public bool GetBool (string name) { return booleanos.TryGetValue (name, out bool v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { estado = estado }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public bool isPlaying = true;
		public void Pause () { isPlaying = false; }
		public void UnPause () { isPlaying = true; }
		/// <summary>Records the clip in Motor.Sonidos.</summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { PlayClipAtPoint (clip, position, 1f); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
			Motor.Sonidos.Add (clip == null ? "(null)" : clip.name);
		}
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return Create (texture, rect, pivot, 100f); }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class GUIStyle { }

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle ();
		public GUIStyle horizontalSlider = new GUIStyle ();
		public GUIStyle horizontalSliderThumb = new GUIStyle ();
	}

	/// <summary>Nothing is drawn; the slider holds its value in its range.</summary>
	public static class GUI {
		public static void Label (Rect position, string text, GUIStyle style) { }
		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			return Mathf.Clamp (value, Math.Min (leftValue, rightValue), Math.Max (leftValue, rightValue));
		}
		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			return HorizontalSlider (position, value, leftValue, rightValue);
		}
	}
}
