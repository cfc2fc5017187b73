/*
 * Runs the game from text commands. Main fixes the invariant culture so numbers parse and print
 * with a dot, loads the prefs, registers every scene builder with Motor and loads the menu. It
 * then executes one stdin line at a time until input ends or Motor reports it has finished, and
 * saves the prefs on exit. Visibility comes from Piezas: an object counts as shown only if neither
 * it nor any ancestor is a panel whose animator is in its fade-out state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a player: registers the scenes in build order, loads "menu", runs the frames
/// and reads the user's commands from stdin (click NAME, key KEY [SECONDS], wait SECONDS, show).
/// PlayerPrefs are loaded from and saved to a file (PREFS_FILE, by default playerprefs.txt).
/// </summary>
public static class Juego {

	public static void Main (string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string fichero = Environment.GetEnvironmentVariable ("PREFS_FILE") ?? "playerprefs.txt";
		Motor.CargarPrefs (fichero);
		Registrar ();
		Motor.Cargar ("menu");
		// One frame runs before the first command, so the menu has had its first frame before
		// anything is clicked or shown.
		Motor.Frame ();
		string linea;
		while (!Motor.Terminado && (linea = Console.ReadLine ()) != null) {
			string respuesta = Ejecutar (linea);
			// Empty replies print nothing, so only show, click failures and unknown commands write
			// output.
			if (respuesta.Length > 0) { Console.WriteLine (respuesta); }
		}
		Motor.GuardarPrefs (fichero);
	}

	/// <summary>
	/// This guard makes repeated calls do nothing, so no scene is registered twice.
	/// </summary>
	static bool registrado;

	/// <summary>Build order: menu, W1L1..W3L18, survival.</summary>
	public static void Registrar () {
		if (registrado) { return; }
		registrado = true;
		Motor.RegistrarEscena ("menu", EscenaMenu.Construir);
		// Three worlds of 18 levels give 54 level scenes, plus menu and survival. mundo and nivel
		// are per-iteration copies, so each builder keeps its own pair.
		for (int w = 1; w <= 3; w++) {
			for (int n = 1; n <= 18; n++) {
				int mundo = w, nivel = n;
				Motor.RegistrarEscena ("W" + w + "L" + n, () => EscenaNivel.Construir (mundo, nivel));
			}
		}
		Motor.RegistrarEscena ("survival", () => EscenaNivel.Construir (0, 0));
	}

	public static string Ejecutar (string linea) {
		// The line splits at the first space into at most two parts: "key Space 1.5" gives "key"
		// and "Space 1.5". A blank line yields "" and gets an empty reply.
		string[] p = linea.Trim ().Split (new[] { ' ' }, 2);
		string resto = p.Length > 1 ? p[1].Trim () : string.Empty;
		switch (p[0]) {
			case "click": return Click (resto) ? string.Empty : "no button " + resto;
			case "key":
				string[] k = resto.Split (' ');
				// With no seconds given, the key is held for 0 seconds, which Tecla raises to one
				// frame.
				Tecla (k[0], k.Length > 1 ? float.Parse (k[1], CultureInfo.InvariantCulture) : 0f);
				return string.Empty;
			case "wait": Motor.Esperar (float.Parse (resto, CultureInfo.InvariantCulture)); return string.Empty;
			case "show": return Mostrar ();
			case "": return string.Empty;
			default: return "unknown command " + p[0];
		}
	}

	/// <summary>Holds the key for that long, at least one frame.</summary>
	public static void Tecla (string tecla, float segundos) {
		Motor.Pulsar (tecla);
		// The frame count is seconds / Paso, rounded: at a Paso of 0.1, 0.5 s gives 5 frames, and
		// 0.01 s rounds to 0 and is raised to 1. The key is released even when Terminado stops the
		// loop early.
		int frames = Math.Max (1, Mathf.RoundToInt (segundos / Motor.Paso));
		for (int i = 0; i < frames && !Motor.Terminado; i++) { Motor.Frame (); }
		Motor.Soltar (tecla);
	}

	/// <summary>
	/// Presses the shown, active, enabled and interactable Button or EventTrigger whose name (or
	/// path ending, "Level2/btnLvl") is given, then runs a frame.
	/// </summary>
	public static bool Click (string nombre) {
		// The first match in Mostrados order wins. On a named object, an enabled and interactable
		// Button is tried before its EventTrigger, and if neither qualifies the search moves on to
		// later objects.
		foreach (GameObject go in Mostrados ()) {
			if (!Nombrado (go, nombre)) { continue; }
			Button b = go.GetComponent<Button> ();
			if (b != null && b.enabled && b.interactable) {
				b.onClick.Invoke ();
				// A frame runs right after the press so its effects are applied before the next
				// command.
				Motor.Frame ();
				return true;
			}
			EventTrigger t = go.GetComponent<EventTrigger> ();
			if (t != null && t.enabled) {
				t.OnPointerClick (new PointerEventData ());
				Motor.Frame ();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Compares the path from its last part upward through the parents: "Level2/btnLvl" matches a
	/// btnLvl whose parent is Level2. A plain name matches any object with that name, and a path
	/// longer than the hierarchy fails once the parent is null.
	/// </summary>
	static bool Nombrado (GameObject go, string nombre) {
		string[] partes = nombre.Split ('/');
		Transform t = go.transform;
		for (int i = partes.Length - 1; i >= 0; i--) {
			if (t == null || t.name != partes[i]) { return false; }
			t = t.parent;
		}
		return true;
	}

	/// <summary>Active objects not inside a panel whose animator last played a fade-out.</summary>
	static IEnumerable<GameObject> Mostrados () {
		foreach (GameObject go in Motor.Activos ()) {
			bool oculto = false;
			// The walk checks the object itself and every ancestor, so a panel in its fade-out
			// hides all its children.
			for (Transform t = go.transform; t != null && !oculto; t = t.parent) {
				oculto = Piezas.Oculto (t.gameObject);
			}
			if (!oculto) { yield return go; }
		}
	}

	/// <summary>The screen as text.</summary>
	public static string Mostrar () {
		var s = new StringBuilder ();
		s.AppendLine ("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name + "  timeScale: " + Time.timeScale.ToString ("0.##"));
		var textos = new List<string> ();
		var botones = new List<string> ();
		foreach (GameObject go in Mostrados ()) {
			Text t = go.GetComponent<Text> ();
			// Empty and disabled texts are left out.
			if (t != null && t.enabled && t.text.Length > 0) { textos.Add (go.name + "=\"" + t.text + "\""); }
			Button b = go.GetComponent<Button> ();
			if (b != null && b.enabled) {
				Transform candado = go.transform.Find ("locked");
				botones.Add (Ruta (go) + (b.interactable ? "" : " (disabled)") + (candado != null && candado.gameObject.activeSelf ? " (locked)" : ""));
			}
			// EventTrigger objects are listed without the disabled or locked marks.
			if (go.GetComponent<EventTrigger> () != null) { botones.Add (Ruta (go)); }
		}
		s.AppendLine ("texts: " + string.Join (" | ", textos));
		s.AppendLine ("buttons: " + string.Join (", ", botones));
		// Every active tagged object except the camera is listed with its world position.
		var etiquetados = Motor.Activos ().Where (go => go.tag != "Untagged" && go.tag != "MainCamera").Select (go => go.tag + ":" + go.name + " " + go.transform.position);
		s.AppendLine ("objects: " + string.Join (", ", etiquetados));
		s.AppendLine ("sounds: " + string.Join (", ", Motor.Sonidos));
		// Clearing after each show means the next show lists only the sounds played since this
		// one.
		Motor.Sonidos.Clear ();
		Camera camara = Camera.main;
		GoogleMobileAdsDemoScript admob = camara == null ? null : camara.GetComponent<GoogleMobileAdsDemoScript> ();
		s.AppendLine ("ads: banner " + (admob != null && admob.bannerVisible ? "shown" : "hidden") + ", interstitials " + (admob == null ? 0 : admob.intersticialesMostrados) + ", videos [" + string.Join (", ", Advertisement.Mostrados) + "]");
		// Each prefs line is split on tabs, and its second and third fields are printed as
		// key=value.
		s.Append ("prefs: " + string.Join (", ", Motor.Prefs ().Select (l => l.Split ('\t')).Select (c => c[1] + "=" + c[2])));
		return s.ToString ();
	}

	static string Ruta (GameObject go) {
		Transform padre = go.transform.parent;
		// The count runs over all active objects, not only shown ones. With 18 level buttons a
		// button shows as "Level5/btnLvl", while a single btnPlay stays "btnPlay".
		bool repetido = padre != null && Motor.Activos ().Count (o => o.name == go.name) > 1;
		return repetido ? padre.name + "/" + go.name : go.name;
	}
}
