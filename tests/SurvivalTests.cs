/*
 * Plays survival mode starting from the menu with SURVLIVES set to 2. It checks the heart sprites,
 * the first spawn, the timer text and when a cloud and a ruleta appear. It then loses lives and
 * checks the blinking invulnerability, the final score with its bonus and the high score shown
 * back in the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Partida;

/// <summary>Survival mode from the menu as the example builds it (jobs S1, M11).</summary>
public class SurvivalTests {
	/// <summary>
	/// Returns the sprite of heart image h i in Canvas/Vidas.
	/// </summary>
	static Sprite Corazon (int i) { return GameObject.Find ("Canvas/Vidas/h" + i).GetComponent<Image> ().sprite; }
	static RandomizadorSurvival Randomizador { get { return GameObject.Find ("Controles/RandomizadorSurvival").GetComponent<RandomizadorSurvival> (); } }

	[Fact]
	public void SupervivenciaSacaEnemigosCadaVezAntesYAcabaConLaUltimaVida () {
		Motor.Reiniciar ();
		Juego.Registrar ();
		PlayerPrefs.SetInt ("SURVLIVES", 2);
		Motor.Cargar ("menu");
		Motor.Frame ();
		Assert.True (Juego.Click ("btnSurvival") && Juego.Click ("btnStartSurvival"));
		Assert.Equal ("survival", SceneManager.GetActiveScene ().name);
		Control.SecsMultiplicador = 5;
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		// With 2 lives, heart 2 shows VidaOk and heart 3 shows VidaKo.
		Assert.Same (Randomizador.VidaOk, Corazon (2));
		Assert.Same (Randomizador.VidaKo, Corazon (3));
		// An aparicion object is present before any ball, and the first ball appears 1.1 s later.
		Assert.NotNull (GameObject.Find ("aparicion(Clone)"));
		Assert.Empty (Bolas);
		Motor.Esperar (1.1f);
		Assert.Equal ("esfera(Clone)", Bolas[0].name);
		Assert.Single (Bolas);
		Assert.Equal ("1", Texto ("txtTiempo"));

		// Picking up prize premios[1] moves txtTiempo from 1 to 6 within half a second.
		var premio = (GameObject)Object.Instantiate (Bolas[0].GetComponent<movEsfera> ().premios[1], Jugador.transform.position + Vector3.up, Quaternion.identity);
		Motor.Esperar (0.5f);
		Assert.Equal ("6", Texto ("txtTiempo"));
		// Counting from the prize, there is no cloud at 30.5 s, there is one by 41 s, and a ruleta
		// exists by 59 s.
		Motor.Esperar (30f);
		Assert.Null (GameObject.Find ("nube(Clone)"));
		Motor.Esperar (10.5f);
		Assert.NotNull (GameObject.Find ("nube(Clone)"));
		Assert.Null (GameObject.Find ("ruleta(Clone)"));
		Motor.Esperar (18f);
		Assert.NotNull (GameObject.Find ("ruleta(Clone)"));

		PlayerPrefs.SetInt ("SHIELD_ON", 0);
		Control.JugadorDañado ();
		Assert.Equal (1, Control.vidasDisponibles);
		Assert.Same (Randomizador.VidaKo, Corazon (2));
		Renderer cuerpo = Jugador.transform.Find ("cuerpo").GetComponent<Renderer> ();
		// After one frame the body is hidden, and a second hit during this window costs no life;
		// the body shows again after 2.1 s.
		Motor.Frame ();
		Assert.False (cuerpo.enabled);
		Control.JugadorDañado ();
		Assert.Equal (1, Control.vidasDisponibles);
		Motor.Esperar (2.1f);
		Assert.True (cuerpo.enabled);
		int puntos = PlayerPrefs.GetInt ("L0_POINTS"), tiempo = Control.TiempoPartida;
		foreach (GameObject b in Bolas) { Object.Destroy (b); }
		Colocar ((GameObject)Object.Instantiate (Randomizador.Esferas[0]), Jugador.transform.position.x, 1.5f);
		Motor.Frame ();
		Assert.Equal (2, PlayerPrefs.GetInt ("STATE"));
		Assert.Equal (0, Control.vidasDisponibles);
		// Example: with 100 points and time 23, tiempo / 5 is 4, so the bonus is floor(100 × 4 /
		// 10) = 40. Adding tiempo / 4 = 5 gives a total of 145, and the label starts "100 points
		// +40% bonus".
		int bonus = Mathf.FloorToInt (puntos * (tiempo / 5) / 10f);
		Assert.Equal (puntos + tiempo / 4 + bonus, PlayerPrefs.GetInt ("survival_POINTS"));
		Assert.StartsWith (puntos + " points +" + (tiempo / 5 * 10) + "% bonus", Control.panelCompletado.transform.Find ("lbl1").GetComponent<Text> ().text);

		Assert.True (Juego.Click ("panelCompletado/btnMenu"));
		Motor.Frame ();
		Assert.Equal ("Your higher score: " + PlayerPrefs.GetInt ("survival_POINTS"), GameObject.Find ("controlMenu").GetComponent<controlMenu> ().MaxPointsSurvival.text);
	}
}
