/*
 * Supplies the object factories both scene builders call, plus the panel visibility check Juego
 * reads. Each helper creates a new GameObject, optionally parents it, adds components, and returns
 * the one the caller wires up; Boton builds on Imagen, which builds on UI. Panel records each
 * panel's fade-out state name in a static dictionary, and Oculto compares the panel's current
 * animator state against that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The few helpers the scene builders share: objects, UI objects, texts, buttons and blank placeholder art.</summary>
public static class Piezas {

	public static GameObject Objeto (string nombre, Transform padre, Vector3 posicion, string tag = "Untagged") {
		var go = new GameObject (nombre);
		// SetParent runs before the position is set, so the given position ends up relative to the
		// parent.
		if (padre != null) { go.transform.SetParent (padre); }
		go.transform.localPosition = posicion;
		go.tag = tag;
		return go;
	}

	public static GameObject UI (string nombre, Transform padre) {
		// The RectTransform is attached at creation; no position is set.
		var go = new GameObject (nombre, typeof(RectTransform));
		if (padre != null) { go.transform.SetParent (padre); }
		return go;
	}

	public static Text Texto (string nombre, Transform padre, string texto = "") {
		Text t = UI (nombre, padre).AddComponent<Text> ();
		t.text = texto;
		return t;
	}

	public static Image Imagen (string nombre, Transform padre, Sprite sprite = null) {
		Image i = UI (nombre, padre).AddComponent<Image> ();
		i.sprite = sprite;
		return i;
	}

	public static Button Boton (string nombre, Transform padre, UnityAction accion) {
		Image imagen = Imagen (nombre, padre);
		Button b = imagen.gameObject.AddComponent<Button> ();
		// A null action leaves the button with no listener.
		if (accion != null) { b.onClick.AddListener (accion); }
		return b;
	}

	public static EventTrigger AlPulsar (GameObject go, UnityAction accion) {
		EventTrigger disparador = go.AddComponent<EventTrigger> ();
		var entrada = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
		// The pointer data is ignored and accion runs with no argument.
		entrada.callback.AddListener (datos => accion ());
		disparador.triggers.Add (entrada);
		return disparador;
	}

	/// <summary>
	/// Each panel object is mapped to the name of its fade-out state; objects missing from this map
	/// are never reported as hidden.
	/// </summary>
	static readonly Dictionary<GameObject, string> salidas = new Dictionary<GameObject, string> ();

	/// <summary>A panel with an animator; it shows while the last state played is not its fade-out.</summary>
	public static GameObject Panel (string nombre, Transform padre, string estadoEntrada, string estadoSalida, bool visible) {
		GameObject panel = UI (nombre, padre);
		panel.AddComponent<Image> ();
		// Playing a state at creation makes a visible panel start in its fade-in and a hidden one
		// in its fade-out.
		panel.AddComponent<Animator> ().Play (visible ? estadoEntrada : estadoSalida);
		salidas[panel] = estadoSalida;
		return panel;
	}

	public static bool Oculto (GameObject go) {
		// Only animator layer 0 is checked.
		return salidas.TryGetValue (go, out string salida) && go.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (salida);
	}

	public static Sprite Sprite (string nombre) {
		var textura = new Texture2D (4, 4) { name = nombre };
		// Each sprite covers the whole 4x4 blank texture, with its pivot at the bottom-left
		// corner.
		return UnityEngine.Sprite.Create (textura, new Rect (0, 0, 4, 4), Vector2.zero);
	}

	public static Texture2D Textura (string nombre, int ancho, int alto) { return new Texture2D (ancho, alto) { name = nombre }; }

	public static AudioClip Clip (string nombre) { return new AudioClip { name = nombre }; }

	/// <summary>The main camera every scene has: music source and the AdMob demo script.</summary>
	public static Camera Camara (Vector3 posicion) {
		GameObject go = Objeto ("Main Camera", null, posicion, "MainCamera");
		Camera camara = go.AddComponent<Camera> ();
		// The camera also carries an AudioSource whose clip is named "musica".
		go.AddComponent<AudioSource> ().clip = Clip ("musica");
		go.AddComponent<GoogleMobileAdsDemoScript> ();
		return camara;
	}

	public static T Con<T> (GameObject go, Action<T> ajustar = null) where T : Component {
		// The optional setup runs right after the component is added, before the component is
		// returned.
		T c = go.AddComponent<T> ();
		if (ajustar != null) { ajustar (c); }
		return c;
	}
}
