/*
 * Loads single levels through Partida's helpers, or reaches them from the menu. It plays them with
 * keys, clicks and timed waits, then checks the player, projectiles, balls, timer, panels and
 * stored PlayerPrefs. Values a level must see at startup are written after Preparar and before the
 * first Motor.Frame. Empezar is used where nothing needs setting first. Positions and lifetimes
 * are checked against the seconds passed to Motor.Esperar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Partida;

/// <summary>The level scenes as the example builds them, played through keys and buttons (jobs G1-G4, G6, G10-G12, M7).</summary>
public class NivelTests {

	[Fact]
	public void NivelEmpiezaConTitulosTiempoPersonajeBannerYCamara () {
		Preparar ("W2L3");
		PlayerPrefs.SetString ("CHAR_SELECTED", "Amy");
		// Written before the first frame, these values are expected to show the banner and to
		// reset the stored shield count to 0.
		PlayerPrefs.SetInt ("ADMOB_BANNER", 100);
		PlayerPrefs.SetInt ("SHIELDS_ACUM", 2);
		Motor.Frame ();
		Assert.Equal ("World 2 - Level 3", Control.panelPause.transform.Find ("cabecera/titulo1").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("World 2 - Level 3", Control.panelAyuda.transform.Find ("cabecera/titulo4").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (108, Control.tiempoDisponible);
		Assert.Equal ("108", Texto ("txtTiempo"));
		Assert.Equal (1, PlayerPrefs.GetInt ("STATE"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SHIELDS_ACUM"));
		Assert.Equal ("Amy(Clone)", Jugador.name);
		Assert.Equal (new Vector3 (8.5f, 0, 0), Jugador.transform.position);
		Assert.True (Camera.main.GetComponent<GoogleMobileAdsDemoScript> ().bannerVisible);

		// Five seconds in, the camera is expected to have moved back past z = -8 with both
		// reference objects in view, and then to hold still for the next second.
		Motor.Esperar (5f);
		float z = Camera.main.transform.position.z;
		Assert.True (z < -8f);
		Assert.True (Control.IsVisibleFrom (GameObject.FindGameObjectWithTag ("ref1").GetComponent<Renderer> (), Camera.main));
		Assert.True (Control.IsVisibleFrom (GameObject.FindGameObjectWithTag ("ref2").GetComponent<Renderer> (), Camera.main));
		Motor.Esperar (1f);
		Assert.Equal (z, Camera.main.transform.position.z);

		Preparar ("W1L1");
		PlayerPrefs.SetInt ("ADMOB_BANNER", 100);
		// With BLOCK_ADS set as well, the same banner value leaves the banner hidden.
		PlayerPrefs.SetInt ("BLOCK_ADS", 1);
		Motor.Frame ();
		Assert.False (Camera.main.GetComponent<GoogleMobileAdsDemoScript> ().bannerVisible);
	}

	[Fact]
	public void JugadorSeMueveConTeclasOBotonesDentroDeSusLimites () {
		Empezar ("W1L1");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// Traced: from x = 8.5, half a second right reaches 12.5, so the player covers 8 units per
		// second. Another second would reach 20.5, but the edge holds it near 15.1. Four seconds
		// left stop near -6.2 instead of -16.9.
		Juego.Tecla ("right", 0.5f);
		Assert.Equal (12.5f, Jugador.transform.position.x, 1);
		Juego.Tecla ("right", 1f);
		Assert.InRange (Jugador.transform.position.x, 15f, 15.2f);
		Assert.Equal (0f, Jugador.transform.position.z);
		Juego.Tecla ("left", 4f);
		Assert.InRange (Jugador.transform.position.x, -6.3f, -6.1f);

		// After BloquearControles, and again after a second call with STATE at 0, the right key is
		// expected not to move the player.
		Controles.BloquearControles ();
		Juego.Tecla ("right", 0.5f);
		Assert.InRange (Jugador.transform.position.x, -6.3f, -6.1f);
		Controles.BloquearControles ();
		PlayerPrefs.SetInt ("STATE", 0);
		Juego.Tecla ("right", 0.5f);
		Assert.InRange (Jugador.transform.position.x, -6.3f, -6.1f);

		Empezar ("W1L1");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// On a mobile platform the arrow key is ignored, and the MoveRight and StopRight buttons
		// start and stop the movement.
		Application.isMobilePlatform = true;
		Juego.Tecla ("right", 0.5f);
		Assert.Equal (8.5f, Jugador.transform.position.x);
		Assert.True (Juego.Click ("MoveRight"));
		Motor.Esperar (0.48f);
		Assert.Equal (12.5f, Jugador.transform.position.x, 1);
		Assert.True (Juego.Click ("StopRight"));
		float x = Jugador.transform.position.x;
		Motor.Esperar (0.5f);
		Assert.Equal (x, Jugador.transform.position.x);
	}

	/// <summary>
	/// Each row gives the weapon, the projectile's clone name, its x offset from the player at 8.5,
	/// its lowest y and the sound expected when it fires.
	/// </summary>
	[Theory]
	[InlineData ("Single chain", "cuerda(Clone)", -6.45f, 0f, "cuerda")]
	[InlineData ("Golden chain", "cuerdaDorada(Clone)", -11.2f, 0f, "cuerda")]
	[InlineData ("Shotgun", "disparo(Clone)", 0f, 2f, "disparo")]
	[InlineData ("Boomerang", "boomerang(Clone)", 0f, 0f, "boomerang")]
	[InlineData ("Laser", "laser(Clone)", 0f, 6.2f, "laser")]
	public void CadaArmaDisparaSuProyectilYElNuevoQuitaAlAnterior (string arma, string proyectil, float dx, float y, string sonido) {
		Preparar ("W1L1");
		PlayerPrefs.SetString ("MAIN_ATTACK", arma);
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		// A second press 0.1 s after the shot must neither replace it nor play the sound again.
		Motor.Pulsar ("space");
		Motor.Frame ();
		GameObject disparo = GameObject.Find (proyectil);
		Assert.NotNull (disparo);
		Assert.Equal (8.5f + dx, disparo.transform.position.x, 2);
		Assert.InRange (disparo.transform.position.y, y, y + 0.3f);
		Assert.Contains (sonido, Motor.Sonidos);
		Assert.True (disparo.GetComponent<MonoBehaviour> ().enabled);
		Juego.Tecla ("space", 0.1f);
		Assert.True (disparo);
		Assert.Single (Motor.Sonidos, sonido);
		// After 0.52 s a new press is expected to remove the old projectile and leave exactly one.
		// With BLOQUEO_TEMPORAL set, a later press leaves none.
		Motor.Esperar (0.52f);
		Juego.Tecla ("space", 0f);
		Assert.False (disparo);
		Assert.Single (GameObject.FindGameObjectsWithTag ("proyectil"));
		PlayerPrefs.SetInt ("BLOQUEO_TEMPORAL", 1);
		Motor.Esperar (0.52f);
		Juego.Tecla ("space", 0f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("proyectil"));
	}

	[Fact]
	public void CadenaDobleYLaserConSuBloqueoYSuVida () {
		Preparar ("W1L1");
		PlayerPrefs.SetString ("MAIN_ATTACK", "Dual chain");
		Motor.Frame ();
		Juego.Tecla ("space", 0f);
		GameObject[] cadenas = GameObject.FindGameObjectsWithTag ("proyectil");
		Assert.Equal (2, cadenas.Length);
		// Traced: the two chains sit at 8.5 - 6.65 = 1.85 and 8.5 - 6.45 = 2.05.
		Assert.Equal (8.5f - 6.65f, cadenas[0].transform.position.x, 2);
		Assert.Equal (8.5f - 6.45f, cadenas[1].transform.position.x, 2);

		PlayerPrefs.SetString ("MAIN_ATTACK", "Laser");
		Juego.Tecla ("space", 0f);
		GameObject laser = GameObject.Find ("laser(Clone)");
		// A press 0.3 s into a laser does not replace it. The laser is expected alive 1.8 s after
		// firing and gone by 2.1 s.
		Motor.Esperar (0.3f);
		Juego.Tecla ("space", 0f);
		Assert.True (laser);
		Motor.Esperar (1.5f);
		Assert.True (laser);
		Motor.Esperar (0.3f);
		Assert.False (laser);
	}

	[Fact]
	public void CadenaCreceEnElSueloYAcabaEnSuAlturaOContraElTecho () {
		Empezar ("W1L1");
		// With alturaMaxima at 3, the chain stays at y = 0 while its scale grows, and it is gone
		// by 0.32 s. At 20 it lasts past 1 s and ends by 1.2 s, with the techo object present.
		Controles.cuerda.GetComponent<controlCuerda> ().alturaMaxima = 3f;
		Juego.Tecla ("space", 0f);
		GameObject cadena = GameObject.Find ("cuerda(Clone)");
		Motor.Esperar (0.2f);
		Assert.Equal (0f, cadena.transform.position.y);
		Assert.InRange (cadena.transform.localScale.y, 1.8f, 2.4f);
		Motor.Esperar (0.12f);
		Assert.False (cadena);

		Controles.cuerda.GetComponent<controlCuerda> ().alturaMaxima = 20f;
		Juego.Tecla ("space", 0f);
		cadena = GameObject.Find ("cuerda(Clone)");
		Motor.Esperar (1f);
		Assert.True (cadena);
		Motor.Esperar (0.2f);
		Assert.False (cadena);
		Assert.NotNull (GameObject.Find ("techo"));
	}

	[Fact]
	public void CadenaDivideLaBolaRompeLadrillosYRespetaBombasYEternos () {
		GameObject bola = BolaSobreJugador ("W2L1", 4f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (0.3f);
		Assert.False (bola);
		Assert.Equal (2, Bolas.Length);
		Assert.All (Bolas, b => Assert.Equal (2, b.GetComponent<movEsfera> ().size));

		GameObject bomba = GameObject.FindGameObjectWithTag ("bomba");
		// The split balls are stopped and moved to (-7, 6). Walk times are the distance divided by
		// the player's 8 units per second.
		foreach (GameObject b in Bolas) { b.GetComponent<movEsfera> ().velX = 0f; Colocar (b, -7f, 6f); }
		Juego.Tecla ("right", (bomba.transform.position.x - 8.5f) / 8f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (1f);
		Assert.True (bomba);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("proyectil"));

		// Hitting destroyParent is expected to remove its parent and the sibling ladrillo. A plain
		// ladrillo is broken and ladrilloEterno survives, just as the bomb did.
		GameObject padre = GameObject.Find ("destroyParent").transform.parent.gameObject;
		GameObject hermano = padre.transform.Find ("ladrillo").gameObject;
		Juego.Tecla ("left", (Jugador.transform.position.x - GameObject.Find ("destroyParent").transform.position.x) / 8f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (1.2f);
		Assert.False (padre || hermano);

		GameObject ladrillo = GameObject.Find ("ladrillo");
		Juego.Tecla ("left", (Jugador.transform.position.x - ladrillo.transform.position.x) / 8f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (1.2f);
		Assert.False (ladrillo);
		GameObject eterno = GameObject.Find ("ladrilloEterno");
		Juego.Tecla ("right", (eterno.transform.position.x - Jugador.transform.position.x) / 8f);
		Juego.Tecla ("space", 0f);
		Motor.Esperar (1.2f);
		Assert.True (eterno);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("proyectil"));
	}

	[Fact]
	public void BolaArrancaRebotaSegunTamañoYSeDivideEnDosQueSeSeparan () {
		Empezar ("W1L1");
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		GameObject bola = Bolas[0];
		// The first ball starts at x speed -1.9 with scale 2.5 and a shadow. Over 300 frames it is
		// expected to peak between 7.7 and 8.1, with the shadow following its x.
		Assert.Equal (-1.9f, bola.GetComponent<Rigidbody> ().velocity.x, 3);
		Assert.Equal (2.5f, bola.transform.localScale.x, 3);
		Assert.NotNull (GameObject.Find ("sombra(Clone)"));
		float alto = 0f;
		for (int i = 0; i < 300; i++) { Motor.Frame (); alto = Mathf.Max (alto, bola.transform.position.y); }
		Assert.InRange (alto, 7.7f, 8.1f);
		Assert.Equal (bola.transform.position.x, GameObject.Find ("sombra(Clone)").transform.position.x, 1);
		Colocar (bola, 0f, 4f);
		Motor.Esperar (1f);
		Assert.Equal (1.9f, bola.GetComponent<Rigidbody> ().velocity.x, 3);

		PlayerPrefs.SetInt ("SOUND", 1);
		// With probabilidadPremio at 100 the split is expected to drop a premio. It also shows and
		// plays an explosion and adds 1 to L0_POINTS.
		bola.GetComponent<movEsfera> ().probabilidadPremio = 100;
		bola.GetComponent<movEsfera> ().DuplicarEsfera ();
		Object.Destroy (bola);
		Motor.Frame ();
		Assert.NotNull (GameObject.FindGameObjectWithTag ("premio"));
		Assert.NotNull (GameObject.Find ("explosion(Clone)"));
		Assert.Contains ("explosion", Motor.Sonidos);
		Assert.Equal (1, PlayerPrefs.GetInt ("L0_POINTS"));
		GameObject[] hijas = Bolas;
		Assert.Equal (2, hijas.Length);
		// The halves are expected at scale 1.75 with opposite x speeds. The sign check means each
		// half moves away from the other: if hijas[0] is to the right, its speed is positive.
		Assert.Equal (1.75f, hijas[0].transform.localScale.x, 3);
		float vi = hijas[0].GetComponent<Rigidbody> ().velocity.x, vd = hijas[1].GetComponent<Rigidbody> ().velocity.x;
		Assert.Equal (-vi, vd, 3);
		Assert.True ((hijas[0].transform.position.x - hijas[1].transform.position.x) * vi > 0);
		alto = 0f;
		for (int i = 0; i < 300; i++) { Motor.Frame (); alto = Mathf.Max (alto, hijas[0].transform.position.y); }
		Assert.InRange (alto, 5.9f, 6.8f);

		PlayerPrefs.SetString ("MAIN_ATTACK", "Golden chain");
		// Splitting a size 1 ball adds no balls. With Golden chain selected it raises L0_POINTS
		// from 1 to 3, twice the single point given before.
		movEsfera pequeña = hijas[0].GetComponent<movEsfera> ();
		pequeña.size = 1;
		pequeña.DuplicarEsfera ();
		Object.Destroy (hijas[0]);
		Motor.Frame ();
		Assert.Single (Bolas);
		Assert.Equal (3, PlayerPrefs.GetInt ("L0_POINTS"));
	}

	[Fact]
	public void FacilYVelocidadesAltasCambianLaBola () {
		Empezar ("W1L17");
		// Traced: W1L17 gives (1.9 + 3.2) × 0.75 = 3.825 and W1L7 gives (1.9 + 1.2) × 0.85 =
		// 2.635. The halves of a split keep their parent's speed.
		Assert.Equal ((1.9f + 3.2f) * 0.75f, Bolas[0].GetComponent<movEsfera> ().velX, 3);
		GameObject rapida = Bolas[0];
		rapida.GetComponent<movEsfera> ().DuplicarEsfera ();
		Object.Destroy (rapida);
		Motor.Frame ();
		Assert.All (Bolas, b => Assert.Equal ((1.9f + 3.2f) * 0.75f, b.GetComponent<movEsfera> ().velX, 3));
		Empezar ("W1L7");
		Assert.Equal ((1.9f + 1.2f) * 0.85f, Bolas[0].GetComponent<movEsfera> ().velX, 3);
		Preparar ("W1L1");
		// LEVEL_EASY is expected to give speed 1.9 / 1.5 ≈ 1.267, size 2 and probabilidadPremio
		// 30. Halves are of size 1, keep speed and premio value, and have AlturaMin 5.5.
		PlayerPrefs.SetInt ("LEVEL_EASY", 1);
		Motor.Frame ();
		movEsfera facil = Bolas[0].GetComponent<movEsfera> ();
		Assert.Equal (1.9f / 1.5f, facil.velX, 3);
		Assert.Equal (2, facil.size);
		Assert.Equal (30, facil.probabilidadPremio);
		facil.DuplicarEsfera ();
		Object.Destroy (facil.gameObject);
		Motor.Frame ();
		Assert.Equal (2, Bolas.Length);
		Assert.All (Bolas, b => {
			movEsfera hija = b.GetComponent<movEsfera> ();
			Assert.Equal ((1.9f / 1.5f, 1, 2, 30), (hija.velX, hija.size, hija.sizesQty, hija.probabilidadPremio));
			Assert.Equal (5.5f, hija.AlturaMin, 3);
		});
	}

	[Fact]
	public void TiempoAgotadoOGolpeAcabanLaPartida () {
		Preparar ("W1L1");
		// With 11 seconds set before the first frame, "Hurry up!" is expected by 3.1 s and a timer
		// colour change in the next second. By 14.1 s the game is expected lost: STATE 0, time
		// stopped, death panel and one perder sound. btnRejugar does not repeat the sound.
		Control.tiempoDisponible = 11;
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		Motor.Esperar (3.1f);
		Assert.Equal ("Hurry up!", Control.mensaje.text);
		Color antes = Control.txtTiempo.color;
		Motor.Esperar (1f);
		Assert.NotEqual (antes.g, Control.txtTiempo.color.g);
		Motor.Esperar (10f);
		Assert.Equal (0, PlayerPrefs.GetInt ("STATE"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Control.panelMuerte.activeSelf);
		Assert.Single (Motor.Sonidos, "perder");
		Assert.True (Juego.Click ("panelMuerte/btnRejugar"));
		Assert.Single (Motor.Sonidos, "perder");
		Assert.Equal (1, PlayerPrefs.GetInt ("STATE"));

		Empezar ("W1L1");
		// A ball placed on the player at x 8.5, height 1.5, is expected to end the game within one
		// frame.
		Colocar (Bolas[0], 8.5f, 1.5f);
		Motor.Frame ();
		Assert.True (Control.panelMuerte.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("STATE"));
	}

	[Fact]
	public void PausaConEscapeYBotonesDeSonidoRejugarMenuYSiguiente () {
		Preparar ("W1L1");
		PlayerPrefs.SetInt ("SOUND", 1);
		PlayerPrefs.SetInt ("MUSIC", 1);
		PlayerPrefs.SetInt ("ADMOB_BANNER", 100);
		Motor.Esperar (0.25f);
		// Escape pauses with time scale 0 and the pausa sound. The sound and music buttons on the
		// pause panel flip their prefs, toggle their icons and mute the camera.
		Juego.Tecla ("escape", 0f);
		Assert.True (Control.panelPause.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("pausa", Motor.Sonidos);
		Assert.True (Control.sonidoOn.gameObject.activeSelf);
		Assert.True (Juego.Click ("sonidoOn"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SOUND"));
		Assert.True (Control.sonidoOff.gameObject.activeSelf && !Control.sonidoOn.gameObject.activeSelf);
		Assert.True (Juego.Click ("musicaOn"));
		Assert.True (Camera.main.GetComponent<AudioSource> ().mute);
		Motor.Esperar (0.2f);
		Juego.Tecla ("escape", 0f);
		Assert.False (Control.panelPause.activeSelf);
		Assert.Equal (1f, Time.timeScale);

		Motor.Esperar (0.25f);
		Juego.Tecla ("escape", 0f);
		GoogleMobileAdsDemoScript admob = Camera.main.GetComponent<GoogleMobileAdsDemoScript> ();
		Assert.True (admob.bannerVisible);
		// btnRejugar hides the banner shown while paused, reloads W1L1 and restores time scale 1.
		Assert.True (Juego.Click ("panelPause/btnRejugar"));
		Assert.False (admob.bannerVisible);
		Assert.Equal ("W1L1", SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, Time.timeScale);
		Motor.Esperar (0.3f);
		PlayerPrefs.SetInt ("LEVEL_EASY", 1);
		// After CompletarPartida, escape no longer pauses. btnSiguiente loads W1L2 and clears
		// LEVEL_EASY.
		Control.CompletarPartida ();
		Juego.Tecla ("escape", 0f);
		Assert.False (Control.panelPause.activeSelf);
		admob = Camera.main.GetComponent<GoogleMobileAdsDemoScript> ();
		Assert.True (Juego.Click ("btnSiguiente"));
		Assert.False (admob.bannerVisible);
		Assert.Equal ("W1L2", SceneManager.GetActiveScene ().name);
		Assert.Equal (0, PlayerPrefs.GetInt ("LEVEL_EASY"));
		Motor.Esperar (0.25f);
		Juego.Tecla ("escape", 0f);
		Assert.True (Juego.Click ("panelPause/btnMenu"));
		Assert.Equal ("menu", SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void DesdeElMenuSeJuegaYCompletaElNivelYElMenuLoRefleja () {
		Motor.Reiniciar ();
		Juego.Registrar ();
		Motor.Cargar ("menu");
		PlayerPrefs.SetInt ("SOUND", 1);
		Motor.Frame ();
		Assert.True (Juego.Click ("btnPlay") && Juego.Click ("World1") && Juego.Click ("Level1/btnLvl"));
		Motor.Esperar (0.3f);
		Assert.Equal ("W1L1", SceneManager.GetActiveScene ().name);
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		Limpiar (60f);
		Assert.Equal (2, PlayerPrefs.GetInt ("STATE"));
		Assert.True (Control.panelCompletado.activeSelf);
		Assert.Contains ("ganar", Motor.Sonidos);
		Assert.Empty (Bolas);
		int tiempo = int.Parse (Control.txtTiempo.text);
		int puntos = PlayerPrefs.GetInt ("L0_POINTS");
		Assert.Equal (puntos, PlayerPrefs.GetInt ("W1L1_POINTS"));
		Assert.Equal (puntos, PlayerPrefs.GetInt ("CREDITO"));
		// Traced: the stored score is the shown points plus a quarter of the seconds left by
		// integer division, so 40 seconds add 10. It is also saved as the level's best and as the
		// credit.
		Assert.Equal (int.Parse (Control.txtPuntos.text) + tiempo / 4, puntos);
		Motor.Esperar (1.5f);
		// After completion, the timer text is still expected to drop within 1.5 s.
		Assert.True (int.Parse (Control.txtTiempo.text) < tiempo);

		Assert.True (Juego.Click ("panelCompletado/btnMenu"));
		Motor.Frame ();
		Assert.Equal (puntos.ToString (), GameObject.Find ("Canvas/PanelMain/totalPoints").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (Juego.Click ("btnPlay") && Juego.Click ("World1"));
		Assert.Equal (puntos.ToString (), GameObject.Find ("Canvas/PanelLevels/Level1/btnLvl/puntos").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Null (GameObject.Find ("Canvas/PanelLevels/Level2/btnLvl/locked"));

		// A stored best above the new score is expected to be kept when the level is completed
		// again.
		PlayerPrefs.SetInt ("W1L1_POINTS", puntos + 100);
		Juego.Click ("Level1/btnLvl");
		Motor.Esperar (0.3f);
		Control.CompletarPartida ();
		Assert.Equal (puntos + 100, PlayerPrefs.GetInt ("W1L1_POINTS"));
	}
}
