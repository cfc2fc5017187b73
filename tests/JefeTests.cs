/*
 * Drives the boss levels from the menu. A boss level is expected to wait, paused, behind its start
 * panel and to release balls once started. Beating it is expected to record the boss as dead,
 * grant the Golden chain and open World2 in the menu. The second test checks that space on the
 * world 2 boss controls spends one special attack from a counter shown as text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Partida;

/// <summary>The boss levels as the example builds them, reached from the menu (job B1).</summary>
public class JefeTests {

	[Fact]
	public void JefeEsperaTrasSuPanelSueltaBolasYAlVencerloDaElArmaYElMundo () {
		Motor.Reiniciar ();
		Juego.Registrar ();
		PlayerPrefs.SetInt ("W1L17_POINTS", 40);
		Motor.Cargar ("menu");
		Motor.Frame ();
		Assert.True (Juego.Click ("btnPlay") && Juego.Click ("World1") && Juego.Click ("Level18/btnLvl"));
		Motor.Esperar (0.5f);
		Assert.Equal ("W1L18", SceneManager.GetActiveScene ().name);
		// Until btnComenzarBoss is pressed, the level is expected to sit at time scale 0 with its
		// boss panel shown, and escape must not open the pause panel over it.
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Control.panelBoss.activeSelf);
		Juego.Tecla ("escape", 0.3f);
		Assert.False (Control.panelPause.activeSelf);
		Assert.Empty (Bolas);

		Assert.True (Juego.Click ("btnComenzarBoss"));
		Motor.Frame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.Single (Bolas);
		PlayerPrefs.SetInt ("SHIELD_ON", 1);
		Motor.Esperar (15.1f);
		Assert.Equal (2, Bolas.Length);
		Limpiar (90f);
		Assert.Equal (2, PlayerPrefs.GetInt ("STATE"));
		// The life bar check works out to 1 - 7/20 = 0.65, compared to three decimals.
		Assert.Equal (1f - 7f / 20f, Control.LifeBar.fillAmount, 3);
		Assert.Equal ("DEAD", PlayerPrefs.GetString ("BOSS1_STATUS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Golden chain"));

		Assert.True (Juego.Click ("panelCompletado/btnMenu"));
		Motor.Frame ();
		Assert.True (Juego.Click ("btnPlay"));
		Assert.Null (GameObject.Find ("Canvas/PanelWorlds/World2/locked"));
		Juego.Tecla ("escape", 0f);
		Motor.Esperar (1.6f);
		Assert.True (Juego.Click ("btnSettings"));
		Assert.NotSame (GameObject.Find ("controlMenu").GetComponent<controlMenu> ().locked, GameObject.Find ("Canvas/PanelSettings/Armas/Golden chain").GetComponent<UnityEngine.UI.Image> ().sprite);
	}

	[Fact]
	public void EnElMundoDosElEspecialConEspacioPasaPorControlesBoss2 () {
		Empezar ("W2L18");
		Assert.True (Juego.Click ("btnComenzarBoss"));
		Motor.Frame ();
		controlPartida control = GameObject.Find ("ControlesBoss2/controlPartida").GetComponent<controlPartida> ();
		control.AtaquesEspeciales ();
		string usos = control.atqTexto.text;
		Juego.Tecla ("space", 0f);
		Assert.Equal (int.Parse (usos) - 1, int.Parse (control.atqTexto.text));
	}
}
