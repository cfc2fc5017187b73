/*
 * Each test starts a level with Partida's helpers, moves time with Motor, and fires through Juego,
 * Control or Controles or by cloning attack prefabs. Results are judged by whether objects still
 * exist, by PlayerPrefs values, by sounds Motor recorded, and by labels and panels. Existence is
 * read through UnityEngine.Object's bool conversion, which turns false once Destroy takes effect
 * at the end of a frame.
 */
using UnityEngine;
using Xunit;
using static Partida;

/// <summary>Shots and specials hitting, prizes and special attacks in a level as the example builds it (jobs G5, G7, G8).</summary>
public class AtaquesTests {

	static GameObject Lanzar (GameObject prefab, float x, float y) {
		var go = (GameObject)Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
		go.GetComponent<controlAtaquesEsp> ().enabled = true;
		return go;
	}

	[Fact]
	public void DisparosDividenConInmunidadYSoloEspiralesYBoomerangSiguen () {
		GameObject bola = BolaSobreJugador ("W2L1", 5f);
		PlayerPrefs.SetString ("MAIN_ATTACK", "Shotgun");
		Juego.Tecla ("space", 0f);
		Motor.Esperar (0.2f);
		// After the Shotgun shot the ball is gone and no projectile is left. The pieces' colliders
		// stay off for a moment and are back on a second later.
		Assert.False (bola);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("proyectil"));
		Assert.All (Bolas, b => Assert.False (b.GetComponent<SphereCollider> ().enabled));
		Motor.Esperar (1f);
		Assert.All (Bolas, b => Assert.True (b.GetComponent<SphereCollider> ().enabled));

		// Each target sits one unit above the shot; the ball must be destroyed while the boomerang
		// or spiral drill goes on.
		foreach (string nombre in new[] { "boomerang", "TaladroEspiral" }) {
			GameObject objetivo = Bolas[0];
			Colocar (objetivo, 2f, 5f);
			GameObject disparo = Lanzar (nombre == "boomerang" ? Controles.boomerang : Control.EspecialTaladro, 2f, 4f);
			Motor.Esperar (0.2f);
			Assert.False (objetivo);
			Assert.True (disparo, nombre);
			Object.Destroy (disparo);
		}
		GameObject eterno = GameObject.Find ("ladrilloEterno");
		GameObject espiral = Lanzar (Control.EspecialTaladro, eterno.transform.position.x, 8.5f);
		GameObject disparoEspiral = Lanzar (Control.EspecialTaladro, eterno.transform.position.x, 8.5f);
		// The two clones differ only in this name, so the eternal brick destroys the renamed one
		// and leaves the other and itself.
		disparoEspiral.name = "disparoEspiral";
		Motor.Esperar (0.1f);
		Assert.True (espiral && eterno);
		Assert.False (disparoEspiral);
		GameObject alto = Lanzar (Controles.disparo, -7f, 9f);
		Motor.Esperar (0.3f);
		Assert.False (alto);
	}

	[Fact]
	public void PremiosCaenGirandoYAlCogerlosDanSuEfecto () {
		Preparar ("W1L1");
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		GameObject[] premios = Bolas[0].GetComponent<movEsfera> ().premios;
		GameObject Soltar (int i, float x) {
			var p = (GameObject)Object.Instantiate (premios[i], new Vector3 (x, 3f, 0), Quaternion.identity);
			p.GetComponent<gestionPremios> ().inicializarPremio ();
			return p;
		}
		GameObject lejos = Soltar (0, 0f);
		Quaternion giro = lejos.transform.rotation;
		Motor.Esperar (1f);
		// Dropped at (0, 3), the prize is at y 0.55 a second later, 2.45 lower, and has turned.
		Assert.Equal (0.55f, lejos.transform.position.y, 3);
		Assert.True (lejos.transform.rotation != giro);
		Object.Destroy (lejos);

		Soltar (0, 8.5f);
		Motor.Esperar (0.5f);
		Assert.Equal (3, PlayerPrefs.GetInt ("L0_POINTS"));
		Assert.Equal ("+3 extra points!", Control.mensaje.text);
		Assert.Contains ("premio", Motor.Sonidos);
		float cd = Control.CD;
		Soltar (1, 8.5f);
		Motor.Esperar (0.5f);
		Assert.Equal (cd + 5, Control.CD);
		PlayerPrefs.SetInt ("SHIELD_ON", 0);
		// Four shield prizes with the shield off leave a count of 3 and the shield on for 21 to 23
		// seconds; waiting 23 seconds turns it off.
		for (int i = 0; i < 4; i++) { Soltar (3, 8.5f); Motor.Esperar (0.5f); }
		Assert.Equal (3, PlayerPrefs.GetInt ("SHIELDS_ACUM"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SHIELD_ON"));
		Assert.True (Control.escudo.activeSelf);
		Assert.InRange (PlayerPrefs.GetInt ("ShieldSecs"), 21, 23);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("premio"));
		Motor.Esperar (23f);
		Assert.Equal (0, PlayerPrefs.GetInt ("SHIELD_ON"));
		Assert.False (Control.escudo.activeSelf);

		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		Soltar (4, 8.5f);
		Motor.Esperar (0.5f);
		Assert.NotEqual ("", PlayerPrefs.GetString ("ATAQUE_ESPECIAL"));
		Assert.True (Control.BotonEspecial.gameObject.activeSelf);
		Soltar (2, 8.5f);
		Motor.Esperar (0.5f);
		// The effect lasts about seven seconds: 0.75 after half a second, back to 1 after another
		// 6.5.
		Assert.Equal (0.75f, Time.timeScale);
		Motor.Esperar (6.5f);
		Assert.Equal (1f, Time.timeScale);
	}

	[Theory]
	[InlineData ("CADENAS", 6, "especialCadena")]
	[InlineData ("CONO", 3, "especialCono")]
	[InlineData ("MISILES", 5, "especialMisil")]
	[InlineData ("TALADRO", 1, "especialEspiral")]
	public void AtaqueEspecialSeDisparaPorBotonesOEspacioHastaAgotarse (string ataque, int usos, string sonido) {
		Preparar ("W1L1");
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// Calls AtaquesEspeciales until the attack under test is the one chosen.
		while (PlayerPrefs.GetString ("ATAQUE_ESPECIAL") != ataque) { Control.AtaquesEspeciales (); }
		Assert.Equal (usos.ToString (), Control.atqTexto.text);
		// Fires count down through three inputs by i % 3. For CADENAS (6 uses), i runs 5 to 0:
		// FireEspecial, space, button, then the same again. Each fire adds one sound and lowers
		// the label by one. An immediate second click uses nothing, and the 0.52-second wait comes
		// before the next fire.
		for (int i = usos - 1; i >= 0; i--) {
			if (i % 3 == 0) { Assert.True (Juego.Click ("BotonEspecial")); } else if (i % 3 == 1) { Juego.Tecla ("space", 0f); } else { Controles.FireEspecial (); }
			Assert.Equal (usos - i, Motor.Sonidos.FindAll (n => n == sonido).Count);
			Assert.Equal (i.ToString (), Control.atqTexto.text);
			if (i > 0) {
				Assert.True (Juego.Click ("BotonEspecial"));
				Assert.Equal (i.ToString (), Control.atqTexto.text);
			}
			Motor.Esperar (0.52f);
		}
		Assert.False (Control.BotonEspecial.gameObject.activeSelf);
		Assert.Equal ("", PlayerPrefs.GetString ("ATAQUE_ESPECIAL"));
	}

	[Fact]
	public void ConoCreceYSubeYMisilPersigueLaBolaMasPequeña () {
		Empezar ("W1L1");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// After duplicating, destroying the original and one frame, Bolas[0] is another ball, set
		// to size 1 as the one the missile should chase.
		Bolas[0].GetComponent<movEsfera> ().DuplicarEsfera ();
		Object.Destroy (Bolas[0]);
		Motor.Frame ();
		GameObject pequeña = Bolas[0];
		pequeña.GetComponent<movEsfera> ().size = 1;
		while (PlayerPrefs.GetString ("ATAQUE_ESPECIAL") != "CONO") { Control.AtaquesEspeciales (); }
		Control.EjecutarAtaqueEspecial ();
		GameObject cono = GameObject.Find ("Cono(Clone)");
		Vector3 escala = cono.transform.localScale, posicion = cono.transform.position;
		Motor.Frame ();
		// Within a single frame the cone is wider and higher, and within half a second it is gone.
		Assert.True (cono.transform.localScale.x > escala.x && cono.transform.position.y > posicion.y);
		Motor.Esperar (0.5f);
		Assert.False (cono);

		while (PlayerPrefs.GetString ("ATAQUE_ESPECIAL") != "MISILES") { Control.AtaquesEspeciales (); }
		Control.EjecutarAtaqueEspecial ();
		GameObject misil = GameObject.Find ("Misil(Clone)");
		Motor.Frame ();
		float distancia = Vector3.Distance (misil.transform.position, pequeña.transform.position);
		Motor.Frame ();
		Assert.True (Vector3.Distance (misil.transform.position, pequeña.transform.position) < distancia);
		Object.Destroy (pequeña);
		Motor.Esperar (0.1f);
		Assert.False (misil);
	}
}
