using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using static Partida;

/// <summary>Help panel and rewarded video, ads and messages in a level as the example builds it (jobs G13, G14, G15).</summary>
public class AnunciosTests {
	static GoogleMobileAdsDemoScript Admob { get { return Camera.main.GetComponent<GoogleMobileAdsDemoScript> (); } }
	static string Resultado { get { return Control.panelAyuda.transform.Find ("videoResult/desc").GetComponent<UnityEngine.UI.Text> ().text; } }

	[Fact]
	public void AyudaCierraLaPausaYElVideoTerminadoHaceElNivelMasFacil () {
		Empezar ("W1L2");
		Motor.Esperar (0.3f);
		// Help is opened from a paused level; the checks show it hides the pause panel, keeps
		// timeScale at 0 while open and puts it back to 1 on close.
		Juego.Tecla ("escape", 0f);
		Motor.Esperar (0.25f);
		Assert.True (Juego.Click ("btnAyuda"));
		Assert.False (Control.panelPause.activeSelf);
		Assert.True (Control.panelAyuda.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Juego.Click ("btnCerrarAyuda"));
		Assert.False (Control.panelAyuda.activeSelf);
		Assert.Equal (1f, Time.timeScale);

		// Both a skipped and a failed video show a matching message, leave LEVEL_EASY at 0 and
		// stay in W1L2.
		foreach (ShowResult r in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Juego.Click ("btnAyuda");
			Advertisement.SiguienteResultado = r;
			Assert.True (Juego.Click ("btnVerVideo"));
			Assert.Contains (r == ShowResult.Skipped ? "skipped" : "error", Resultado);
			Assert.True (Juego.Click ("btnAceptarVideo"));
			Assert.False (Control.panelAyuda.transform.Find ("videoResult").gameObject.activeSelf);
			Assert.Equal (0, PlayerPrefs.GetInt ("LEVEL_EASY"));
			Assert.Equal ("W1L2", SceneManager.GetActiveScene ().name);
			Juego.Click ("btnCerrarAyuda");
		}

		Juego.Click ("btnAyuda");
		Assert.True (Juego.Click ("btnVerVideo"));
		Assert.Equal (new[] { "rewardedVideo", "rewardedVideo", "rewardedVideo" }, Advertisement.Mostrados);
		Assert.Equal (1, PlayerPrefs.GetInt ("LEVEL_EASY"));
		Assert.True (Juego.Click ("btnAceptarVideo"));
		// SceneManager loads at the end of a frame, so one frame is run before checking that the
		// level is still W1L2.
		Motor.Frame ();
		Assert.Equal ("W1L2", SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, Bolas[0].GetComponent<movEsfera> ().size);
		// With LEVEL_EASY at 1, the first ball is expected at size 2 and horizontal speed 2.1 /
		// 1.5, about 1.400 to three decimals.
		Assert.Equal (2.1f / 1.5f, Bolas[0].GetComponent<movEsfera> ().velX, 3);
	}

	[Fact]
	public void AnuncioSoloCuandoTocaYSegunAdmobOUnity () {
		Empezar ("W1L1");
		PlayerPrefs.SetInt ("AD_TIMER", 230);
		Control.MostrarAnuncio ();
		Motor.Frame ();
		Assert.Empty (Advertisement.Mostrados);
		// From here timeScale stays 0, and each of the next three calls is held back by one
		// setting: AD_TIMER 0, BLOCK_ADS 1, then LAST_AD only ten seconds back.
		Time.timeScale = 0f;
		PlayerPrefs.SetInt ("AD_TIMER", 0);
		Control.MostrarAnuncio ();
		PlayerPrefs.SetInt ("AD_TIMER", 230);
		PlayerPrefs.SetInt ("BLOCK_ADS", 1);
		Control.MostrarAnuncio ();
		PlayerPrefs.SetInt ("BLOCK_ADS", 0);
		// Day and time as ddHHmmss read as a number: the 5th at 14:30:20 gives 5143020, so minus
		// 10 is ten seconds earlier.
		int ahora = int.Parse (System.DateTime.Now.ToString ("ddHHmmss"));
		PlayerPrefs.SetInt ("LAST_AD", ahora - 10);
		Control.MostrarAnuncio ();
		Motor.Frame ();
		Assert.Empty (Advertisement.Mostrados);
		Assert.Equal (0, Admob.intersticialesMostrados);

		PlayerPrefs.SetInt ("LAST_AD", 0);
		Control.MostrarAnuncio ();
		Assert.Equal (new[] { "video" }, Advertisement.Mostrados);
		Assert.True (PlayerPrefs.GetInt ("LAST_AD") >= ahora);
		PlayerPrefs.SetInt ("LAST_AD", 0);
		PlayerPrefs.SetInt ("ADMOB_INTER", 100);
		Control.MostrarAnuncio ();
		Assert.Equal (1, Admob.intersticialesMostrados);

		Preparar ("W1L1");
		PlayerPrefs.SetInt ("AD_TIMER", 230);
		PlayerPrefs.SetInt ("AD_PROB", 100);
		Motor.Frame ();
		Colocar (Bolas[0], 8.5f, 1.5f);
		Motor.Frame ();
		Assert.True (Control.panelMuerte.activeSelf);
		Assert.Equal (new[] { "video" }, Advertisement.Mostrados);
	}

	[Fact]
	public void MensajeAparecePalideceYSeVaYElBonusLlegaCadaIntervalo () {
		Preparar ("W1L1");
		Control.SecsMultiplicador = 5;
		Motor.Frame ();
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		Control.IniciarMensaje ("Hola");
		Motor.Esperar (0.74f);
		Assert.InRange (Control.mensaje.color.a, 0.45f, 0.55f);
		Motor.Esperar (1.5f);
		Assert.True (Control.mensaje.gameObject.activeSelf);
		Assert.InRange (Control.mensaje.color.a, 0.4f, 0.6f);
		Motor.Esperar (1.2f);
		Assert.False (Control.mensaje.gameObject.activeSelf);
		Motor.Esperar (1.7f);
		Assert.True (Control.mensaje.gameObject.activeSelf);
		Assert.Equal ("Bonus +10% points!", Control.mensaje.text);
		Assert.Equal ("Bonus: +10%", Control.lblMultiplicador.text);
		Motor.Esperar (5f);
		Assert.Equal ("Bonus: +20%", Control.lblMultiplicador.text);
		Assert.False (Control.lblMultiplicador.enabled);
	}
}
