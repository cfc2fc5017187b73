// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs, SceneManager, Application, Debug, Resources, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float fixedDeltaTime { get { return Motor.Paso; } }
		public static float timeScale = 1f;

		internal static void Avanzar (float paso) {
			unscaledTime += paso;
			deltaTime = paso * timeScale;
			time += deltaTime;
		}
		internal static void Reiniciar () { time = 0f; deltaTime = 0f; unscaledTime = 0f; timeScale = 1f; }
	}

	/// <summary>
	/// Only five key codes exist here, against Unity's full keyboard, mouse and joystick list.
	/// </summary>
	public enum KeyCode { None = 0, Space = 32, Escape = 27, LeftArrow = 276, RightArrow = 275 }

	public static class Input {
		static readonly HashSet<KeyCode> pulsadas = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> nuevas = new HashSet<KeyCode> ();

		internal static void Pulsar (KeyCode k) { if (pulsadas.Add (k)) { nuevas.Add (k); } }
		internal static void Soltar (KeyCode k) { pulsadas.Remove (k); }
		internal static void FinDeFrame () { nuevas.Clear (); }
		internal static void Reiniciar () { pulsadas.Clear (); nuevas.Clear (); }

		/// <summary>
		/// Only these four names are known here, while Unity's Input accepts many key names; an
		/// unknown name throws ArgumentException in both.
		/// </summary>
		internal static KeyCode Codigo (string nombre) {
			switch (nombre) {
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "space": return KeyCode.Space;
				case "escape": return KeyCode.Escape;
				default: throw new ArgumentException ("Input Key named: " + nombre + " is unknown");
			}
		}
		public static bool GetKey (string name) { return pulsadas.Contains (Codigo (name)); }
		public static bool GetKey (KeyCode key) { return pulsadas.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return nuevas.Contains (key); }
	}

	/// <summary>Int, float and string values under one key are kept apart.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> enteros = new Dictionary<string, int> ();
		static readonly Dictionary<string, float> reales = new Dictionary<string, float> ();
		static readonly Dictionary<string, string> textos = new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) { return enteros.TryGetValue (key, out int v) ? v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return reales.TryGetValue (key, out float v) ? v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return textos.TryGetValue (key, out string v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { enteros[key] = value; }
		public static void SetFloat (string key, float value) { reales[key] = value; }
		public static void SetString (string key, string value) { textos[key] = value; }
		public static bool HasKey (string key) { return enteros.ContainsKey (key) || reales.ContainsKey (key) || textos.ContainsKey (key); }
		public static void DeleteAll () { enteros.Clear (); reales.Clear (); textos.Clear (); }

		internal static List<string> Volcar () {
			var lineas = new List<string> ();
			foreach (var e in enteros) { lineas.Add ("int\t" + e.Key + "\t" + e.Value); }
			foreach (var e in reales) { lineas.Add ("float\t" + e.Key + "\t" + e.Value.ToString (CultureInfo.InvariantCulture)); }
			foreach (var e in textos) { lineas.Add ("string\t" + e.Key + "\t" + e.Value); }
			return lineas;
		}
		internal static void Leer (string[] lineas) {
			foreach (string linea in lineas) {
				string[] p = linea.Split ('\t');
				if (p.Length != 3) { continue; }
				if (p[0] == "int") { enteros[p[1]] = int.Parse (p[2]); }
				if (p[0] == "float") { reales[p[1]] = float.Parse (p[2], CultureInfo.InvariantCulture); }
				if (p[0] == "string") { textos[p[1]] = p[2]; }
			}
		}
	}

	public static class Application {
		/// <summary>False on this desktop host; the host may set it.</summary>
		public static bool isMobilePlatform { get; set; }
		public static void Quit () { Motor.Terminado = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Resources {
		/// <summary>There is no Resources folder.</summary>
		public static Object Load (string path) { return null; }
	}

	/// <summary>A real HTTP GET in the background; HttpClient honours the http_proxy environment variable.</summary>
	public sealed class WWW {
		readonly Task tarea;
		string texto, fallo;

		public WWW (string url) {
			// http_proxy is read for each request, as a new process would.
			string proxy = Environment.GetEnvironmentVariable ("http_proxy") ?? Environment.GetEnvironmentVariable ("HTTP_PROXY");
			var manejador = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty (proxy) };
			if (manejador.UseProxy) { manejador.Proxy = new WebProxy (proxy); }
			tarea = Task.Run (async () => {
				try {
					// The ten-second timeout is the stub's own; Unity's WWW has no timeout.
					using var cliente = new HttpClient (manejador) { Timeout = TimeSpan.FromSeconds (10) };
					HttpResponseMessage r = await cliente.GetAsync (url);
					string cuerpo = await r.Content.ReadAsStringAsync ();
					if (r.IsSuccessStatusCode) { texto = cuerpo; } else { fallo = (int)r.StatusCode + " " + r.ReasonPhrase; }
				} catch (Exception e) {
					fallo = e.Message;
				}
			});
		}
		public bool isDone { get { return tarea.IsCompleted; } }
		public string error { get { return isDone ? fallo : null; } }
		public string text { get { return isDone && texto != null ? texto : string.Empty; } }
		public string data { get { return text; } }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		internal int indice;
		public string name { get { return indice >= 0 && indice < Motor.Escenas.Count ? Motor.Escenas[indice].Key : string.Empty; } }
		public int buildIndex { get { return indice; } }
	}

	public static class SceneManager {
		public static Scene GetActiveScene () { return new Scene { indice = Motor.EscenaActiva }; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { Motor.PedirEscena (Motor.IndiceDe (sceneName)); }
		public static void LoadScene (int sceneBuildIndex) { Motor.PedirEscena (sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync (string sceneName) { return LoadSceneAsync (Motor.IndiceDe (sceneName)); }
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) {
			Motor.CargaAsincrona = new AsyncOperation { escena = sceneBuildIndex };
			return Motor.CargaAsincrona;
		}
	}
}

namespace UnityEngine {
	/// <summary>Progress rises over frames to 0.9 and waits there until allowSceneActivation.</summary>
	public class AsyncOperation : YieldInstruction {
		internal int escena;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Avanzar () {
			if (progress < 0.9f) { progress = Math.Min (0.9f, progress + 0.15f); return; }
			if (allowSceneActivation && !isDone) {
				isDone = true;
				progress = 1f;
				Motor.PedirEscena (escena);
			}
		}
	}
}
