using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Loads a scene as the example builds it and plays it through keys and buttons.</summary>
public static class Partida {
	public static controlPartida Control { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<controlPartida> (); } }
	public static controles Controles { get { return GameObject.Find ("Controles").GetComponent<controles> (); } }
	public static GameObject Jugador { get { return GameObject.FindGameObjectWithTag ("Player"); } }
	public static GameObject[] Bolas { get { return GameObject.FindGameObjectsWithTag ("esfera"); } }
	public static string Texto (string nombre) { return GameObject.Find ("Canvas/" + nombre).GetComponent<Text> ().text; }

	/// <summary>A fresh engine with the given scene built and not yet started.</summary>
	public static void Preparar (string escena) {
		Motor.Reiniciar ();
		Juego.Registrar ();
		Motor.Cargar (escena);
	}

	public static void Empezar (string escena) {
		Preparar (escena);
		Motor.Frame ();
	}

	/// <summary>The level started with the player shielded and its ball, dropping no prize, still at (player's x, y).</summary>
	public static GameObject BolaSobreJugador (string escena, float y) {
		Empezar (escena);
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		GameObject bola = Bolas[0];
		bola.GetComponent<movEsfera> ().probabilidadPremio = 0;
		Colocar (bola, Jugador.transform.position.x, y);
		return bola;
	}

	/// <summary>Puts a ball still at (x, y), over the player when x is the player's.</summary>
	public static void Colocar (GameObject bola, float x, float y) {
		bola.transform.position = new Vector3 (x, y, 0);
		bola.GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}

	/// <summary>Walks under the smallest ball and fires while no shot is out, as a player would, until the level ends.</summary>
	public static void Limpiar (float segundos) {
		for (int i = 0; i < segundos / Motor.Paso && PlayerPrefs.GetInt ("STATE") == 1; i++) {
			Motor.Soltar ("left"); Motor.Soltar ("right"); Motor.Soltar ("space");
			GameObject bola = Bolas.OrderBy (b => b.transform.localScale.x).FirstOrDefault ();
			if (bola != null && Jugador != null) {
				float dx = bola.transform.position.x - Jugador.transform.position.x;
				if (Mathf.Abs (dx) > 0.3f) { Motor.Pulsar (dx > 0 ? "right" : "left"); }
				else if (GameObject.FindGameObjectsWithTag ("proyectil").Length == 0) { Motor.Pulsar ("space"); }
			}
			Motor.Frame ();
		}
		Motor.Soltar ("left"); Motor.Soltar ("right"); Motor.Soltar ("space");
	}
}
