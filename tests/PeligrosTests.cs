/*
 * Tests the world 2 and 3 hazards by loading real levels through the Partida helpers, stepping
 * time with Motor and checking positions, destroyed objects and the PlayerPrefs STATE key. STATE
 * stays 1 while the level is being played, and STATE 0 together with an active panelMuerte marks a
 * death. SHIELD_ON is set to 1 while a test sets up a situation and back to 0 only when the hazard
 * itself is meant to hurt the player.
 */
using UnityEngine;
using Xunit;
using static Partida;

/// <summary>World 2 and 3 hazards as the example builds them (job G9).</summary>
public class PeligrosTests {

	[Fact]
	public void PistonBajaYGolpeaAlJugadorDebajo () {
		Empezar ("W2L1");
		// Holding right for 0.68 s moves the player to x 14, under the piston, and the next
		// assertion pins that position.
		Juego.Tecla ("right", 0.68f);
		Assert.Equal (14f, Jugador.transform.position.x, 0);
		// The player is still alive after 8 s but dead 1.5 s later, so the piston's arrival is
		// bounded on both sides.
		Motor.Esperar (8f);
		Assert.Equal (1, PlayerPrefs.GetInt ("STATE"));
		Motor.Esperar (1.5f);
		Assert.Equal (0, PlayerPrefs.GetInt ("STATE"));
		Assert.True (Control.panelMuerte.activeSelf);
	}

	[Fact]
	public void FarolilloCaeCadaIntervaloYExplotaHiriendoCerca () {
		// Preparar is used instead of Empezar so SOUND can be set after loading but before the
		// first frame, which lets the explosion appear in Motor.Sonidos.
		Preparar ("W3L1");
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// No lantern exists at 7.5 s, but one is at y 12.5 a second later, which places the first
		// drop between those two times.
		Motor.Esperar (7.5f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("farolillos"));
		Motor.Esperar (1f);
		GameObject farolillo = GameObject.FindGameObjectWithTag ("farolillos");
		Assert.Equal (12.5f, farolillo.transform.position.y, 0);
		float dx = farolillo.transform.position.x - Jugador.transform.position.x;
		// Dividing the distance by 8 gives a hold time, which assumes the player walks 8 units per
		// second.
		Juego.Tecla (dx > 0 ? "right" : "left", Mathf.Abs (dx) / 8f);
		PlayerPrefs.SetInt ("SHIELD_ON", 0);
		Motor.Esperar (6.5f);
		// Unity's bool conversion is false for a destroyed object, so this checks that the lantern
		// exploded.
		Assert.False (farolillo);
		Assert.Contains ("boom", Motor.Sonidos);
		Assert.Equal (0, PlayerPrefs.GetInt ("STATE"));
	}

	[Fact]
	public void NubeVagaLanzaBolasYPierdeVidasHastaCaer () {
		Empezar ("W3L2");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		GameObject nube = GameObject.Find ("nube");
		Transform mono = nube.transform.Find ("mono");
		float x = nube.transform.position.x, yMono = mono.position.y;
		Motor.Esperar (6.5f);
		Assert.NotEqual (x, nube.transform.position.x);
		Assert.Equal (9.5f, nube.transform.position.y);
		Assert.True (mono.position.y < yMono - 1f);
		Motor.Esperar (1.5f);
		Assert.NotNull (GameObject.Find ("esferaMono(Clone)"));
		Motor.Esperar (2f);
		Assert.Equal (yMono, mono.position.y, 1);

		// Stopping the cloud's movement and its pending Atacar invokes, and removing the ball it
		// threw, keeps the chain hits below from being disturbed; the frame lets Destroy take
		// effect.
		enemigoNube enemigo = nube.GetComponent<enemigoNube> ();
		enemigo.speed = 0f;
		enemigo.CancelInvoke ("Atacar");
		Object.Destroy (GameObject.Find ("esferaMono(Clone)"));
		Motor.Frame ();
		int puntos = PlayerPrefs.GetInt ("L0_POINTS");
		PlayerPrefs.SetString ("MAIN_ATTACK", "Golden chain");
		for (int i = 0; i < 3; i++) {
			var cadena = (GameObject)Object.Instantiate (Controles.cuerda, new Vector3 (nube.transform.position.x - 6.45f, 0, 0), Quaternion.identity);
			cadena.GetComponent<controlCuerda> ().enabled = true;
			Motor.Esperar (1.2f);
		}
		// The three chain hits together must add 12 points, which is 4 points each, and must bring
		// vida down to 0.
		Assert.Equal (puntos + 12, PlayerPrefs.GetInt ("L0_POINTS"));
		Assert.Equal (0, enemigo.vida);
		Motor.Esperar (1f);
		Assert.True (nube.transform.position.y < 9f);
		Motor.Esperar (2f);
		Assert.False (nube);
	}

	[Fact]
	public void LadrillosParpadeanSusCollidersYVuelven () {
		Empezar ("W2L1");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// The brick with no parent is the standalone one, while hijos holds the first two children
		// of the ladrillos group.
		GameObject solo = System.Array.Find (GameObject.FindGameObjectsWithTag ("ladrillo"), l => l.transform.parent == null);
		GameObject[] hijos = { GameObject.Find ("ladrillos/ladrillo"), GameObject.Find ("ladrillos").transform.GetChild (1).gameObject };
		foreach (GameObject ladrillo in new[] { solo, hijos[0] }) {
			GameObject bola = Bolas[0];
			// The ball is launched upward from y 7.9 under each brick in turn. Hitting the
			// standalone brick turns off only its own collider, while hitting a group child turns
			// off the colliders of both children, and all of them are back on 0.5 s later.
			Colocar (bola, ladrillo.transform.position.x, 7.9f);
			bola.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 6, 0);
			Motor.Esperar (0.1f);
			if (ladrillo == solo) { Assert.False (solo.GetComponent<BoxCollider> ().enabled); }
			else { Assert.All (hijos, h => Assert.False (h.GetComponent<BoxCollider> ().enabled)); }
			Motor.Esperar (0.5f);
			Assert.True (solo.GetComponent<BoxCollider> ().enabled);
			Assert.All (hijos, h => Assert.True (h.GetComponent<BoxCollider> ().enabled));
		}
		// The ball is parked still at (14, 5), out of the way, before the player walks under the
		// first child and fires. The shot destroys that child and leaves its sibling's collider
		// on.
		Bolas[0].GetComponent<movEsfera> ().velX = 0f;
		Colocar (Bolas[0], 14f, 5f);
		Juego.Tecla ("left", (Jugador.transform.position.x - hijos[0].transform.position.x) / 8f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (1.5f);
		Assert.False (hijos[0]);
		Assert.True (hijos[1].GetComponent<BoxCollider> ().enabled);
	}
}
