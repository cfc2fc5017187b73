/*
 * Loads the menu scene and presses its buttons and keys through Juego and Motor. It then checks
 * the PlayerPrefs, sprites, texts and panel animator states that result. Each test usually writes
 * PlayerPrefs first and then calls Abrir. Abrir loads the scene, keeps its controlMenu and runs
 * one frame. Panel changes are judged by animator state names and by which panel is the last child
 * of its parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene as the example builds it, driven through its buttons and keys (jobs M1, M3-M12).</summary>
public class MenuTests {
	controlMenu menu;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own reset engine and game
	/// registration.
	/// </summary>
	public MenuTests () { Motor.Reiniciar (); Juego.Registrar (); }

	/// <summary>
	/// controlMenu is taken before any frame runs, and one frame is run before the test starts
	/// checking.
	/// </summary>
	void Abrir () {
		Motor.Cargar ("menu");
		menu = GameObject.Find ("controlMenu").GetComponent<controlMenu> ();
		Motor.Frame ();
	}

	static GameObject Objeto (string ruta) { return GameObject.Find ("Canvas/" + ruta); }
	static string Texto (string ruta) { return Objeto (ruta).GetComponent<Text> ().text; }
	/// <summary>
	/// A node counts as locked while it has a child named locked. GameObject.Find returns null for
	/// a missing path, so an absent lock reads as unlocked.
	/// </summary>
	static bool Candado (string ruta) { return Objeto (ruta + "/locked") != null; }
	static bool Estado (GameObject panel, string estado) { return panel.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (estado); }
	/// <summary>
	/// True when the panel is its parent's last child, which Unity UI draws over its siblings, so
	/// this tells which panel is in front.
	/// </summary>
	static bool Arriba (GameObject panel) { return panel.transform.GetSiblingIndex () == panel.transform.parent.childCount - 1; }
	static void Pulsar (string nombre) { Assert.True (Juego.Click (nombre), "no button " + nombre); }

	[Fact]
	public void PrimeraEntradaFijaLosValoresIniciales () {
		Motor.Cargar ("menu");
		// The banner is requested before the first frame, yet the menu is expected to leave it
		// hidden.
		Camera.main.GetComponent<GoogleMobileAdsDemoScript> ().RequestBanner ();
		Motor.Frame ();
		menu = GameObject.Find ("controlMenu").GetComponent<controlMenu> ();
		Assert.Equal (1, PlayerPrefs.GetInt ("MUSIC"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND"));
		Assert.Equal (3, PlayerPrefs.GetInt ("SURVLIVES"));
		Assert.Equal ("Dennis", PlayerPrefs.GetString ("CHAR_SELECTED"));
		Assert.True (PlayerPrefs.HasKey ("CREDITO") && PlayerPrefs.HasKey ("SHIELDS_ACUM") && PlayerPrefs.HasKey ("LAST_AD"));
		Assert.False (Camera.main.GetComponent<GoogleMobileAdsDemoScript> ().bannerVisible);
		Assert.Same (menu.imgSonido[0], menu.btnSonido.image.sprite);
		Assert.Same (menu.imgMusica[0], menu.btnMusica.image.sprite);
		Assert.Same (menu.background, menu.SpriteFondo.sprite.texture);
		Assert.Equal ("0", Texto ("PanelMain/totalPoints"));
		Assert.Equal ("Your higher score: 0", menu.MaxPointsSurvival.text);
		Assert.False (Camera.main.GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void EntradaConProgresoGuardadoConcedeArmasYRestauraVidas () {
		PlayerPrefs.SetInt ("MUSIC", 0); PlayerPrefs.SetInt ("SOUND", 0); PlayerPrefs.SetInt ("CREDITO", 1234);
		PlayerPrefs.SetInt ("SURVLIVES", 0); PlayerPrefs.SetInt ("survival_POINTS", 77); PlayerPrefs.SetInt ("LEVEL_EASY", 1);
		PlayerPrefs.SetString ("BOSS1_STATUS", "DEAD"); PlayerPrefs.SetInt ("W2L18_POINTS", 5); PlayerPrefs.SetString ("CHAR_SELECTED", "Amy");
		// LAST_AD is written first as an int and then as a float. After loading, the float is
		// expected at 0 and the int not at 1.
		PlayerPrefs.SetInt ("LAST_AD", 1); PlayerPrefs.SetFloat ("LAST_AD", 5f);
		Abrir ();
		// Zero survival lives are expected to be refilled to 3, and LEVEL_EASY is expected back at
		// 0. The dead first boss is expected to grant Golden chain and the world 2 level 18 score
		// Dual chain, while Shotgun stays at 0.
		Assert.Equal (3, PlayerPrefs.GetInt ("SURVLIVES"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LEVEL_EASY"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Golden chain"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Dual chain"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Shotgun"));
		Assert.Equal ("Amy", PlayerPrefs.GetString ("CHAR_SELECTED"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("LAST_AD"));
		Assert.NotEqual (1, PlayerPrefs.GetInt ("LAST_AD"));
		Assert.True (Camera.main.GetComponent<AudioSource> ().mute);
		Assert.Same (menu.imgSonido[1], menu.btnSonido.image.sprite);
		Assert.Equal ("1234", Texto ("PanelMain/totalPoints"));
		Assert.Equal ("Your higher score: 77", menu.MaxPointsSurvival.text);
	}

	[Fact]
	public void CadaPanelSeAbreYVuelvePorBotonYPorEscape () {
		Abrir ();
		// Each tuple holds the open button, the panel, its fade-in state, its back button and its
		// fade-out state. Every panel is opened and closed once by its back button and once by
		// escape.
		var paneles = new[] {
			("btnSettings", menu.PanelSettings, "SettingsFadeIn", "btnSettingsBack", "settingsFadeOut"),
			("btnSurvival", menu.PanelSurvival, "survivalFadeIn", "btnSurvivalBack", "survivalFadeOut"),
			("btnShop", menu.PanelShop, "shopFadeIn", "btnShopBack", "shopFadeOut"),
			("btnCharacters", menu.PanelChars, "CharsFadeIn", "btnCharsBack", "CharsFadeOut"),
			("btnPlay", menu.PanelWorlds, "worldsFadeIn", "btnWorldsBack", "worldsFadeOut")
		};
		foreach (var (abrir, panel, entrada, volver, salida) in paneles) {
			Pulsar (abrir);
			Assert.True (Estado (panel, entrada) && Estado (menu.PanelMain, "mainFadeOut") && Arriba (panel), abrir);
			Pulsar (volver);
			Assert.True (Estado (panel, salida) && Estado (menu.PanelMain, "mainFadeIn") && Arriba (menu.PanelMain), volver);
			Motor.Esperar (1.6f);
			Pulsar (abrir);
			Juego.Tecla ("escape", 0f);
			Assert.True (Estado (panel, salida) && Estado (menu.PanelMain, "mainFadeIn"), abrir + " escape");
			Motor.Esperar (1.6f);
		}
		// Shop is opened straight after leaving Settings, without the wait the loop uses. Escape
		// after that must fade the shop out rather than end the app.
		Pulsar ("btnSettings");
		Pulsar ("btnSettingsBack");
		Pulsar ("btnShop");
		Motor.Esperar (1.6f);
		Juego.Tecla ("escape", 0f);
		Assert.True (!Motor.Terminado && Estado (menu.PanelShop, "shopFadeOut"));
		Motor.Esperar (1.6f);
		Pulsar ("btnPlay");
		Pulsar ("World1");
		// Escape goes back one step at a time: levels to worlds, then worlds to main. Only escape
		// on the main panel, after the 1.6 s wait, sets Motor.Terminado.
		Assert.True (Estado (menu.PanelLevels, "levelsFadeIn") && Arriba (menu.PanelLevels));
		Juego.Tecla ("escape", 0f);
		Assert.True (Estado (menu.PanelLevels, "levelsFadeOut") && Estado (menu.PanelWorlds, "worldsFadeIn"));
		Juego.Tecla ("escape", 0f);
		Assert.False (Motor.Terminado);
		Motor.Esperar (1.6f);
		Juego.Tecla ("escape", 0f);
		Assert.True (Motor.Terminado);
	}

	[Fact]
	public void SonidoYMusicaCambianConSusBotones () {
		Abrir ();
		Pulsar ("btnSettings");
		// Each button flips its PlayerPrefs flag between 1 and 0 and swaps its sprite. Music off
		// also mutes the camera's AudioSource, and a second press of each button restores them.
		Pulsar ("btnSonido");
		Assert.Equal (0, PlayerPrefs.GetInt ("SOUND"));
		Assert.Same (menu.imgSonido[1], menu.btnSonido.image.sprite);
		Pulsar ("btnMusica");
		Assert.Equal (0, PlayerPrefs.GetInt ("MUSIC"));
		Assert.True (Camera.main.GetComponent<AudioSource> ().mute);
		Assert.Same (menu.imgMusica[1], menu.btnMusica.image.sprite);
		Pulsar ("btnSonido");
		Pulsar ("btnMusica");
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND"));
		Assert.False (Camera.main.GetComponent<AudioSource> ().mute);
		Assert.Same (menu.imgMusica[0], menu.btnMusica.image.sprite);
	}

	[Fact]
	public void MundosSeAbrenPorJefeMuertoPuntosODesbloqueo () {
		Abrir ();
		Pulsar ("btnPlay");
		// With no progress only World1 is open. Pressing the locked World2 must neither store
		// WORLD_SELECTED nor bring in the levels panel.
		Assert.False (Candado ("PanelWorlds/World1"));
		Assert.True (Candado ("PanelWorlds/World2") && Candado ("PanelWorlds/World3"));
		Pulsar ("World2");
		Assert.False (PlayerPrefs.HasKey ("WORLD_SELECTED"));
		Assert.True (Estado (menu.PanelLevels, "levelsFadeOut"));

		// With the first boss dead and points on world 2 level 18, calling Jugar again redraws the
		// worlds with World2 and World3 open.
		PlayerPrefs.SetString ("BOSS1_STATUS", "DEAD");
		PlayerPrefs.SetInt ("W2L18_POINTS", 10);
		menu.Jugar ();
		Assert.False (Candado ("PanelWorlds/World2") || Candado ("PanelWorlds/World3"));
		Pulsar ("World3");
		Assert.Equal (3, PlayerPrefs.GetInt ("WORLD_SELECTED"));
		Assert.True (Estado (menu.PanelLevels, "levelsFadeIn"));

		// Even with WorldsUnlocked set, OpenWorld(4) keeps 3 as the stored world, and World4 keeps
		// its lock.
		menu.WorldsUnlocked = true;
		menu.OpenWorld (4);
		Assert.Equal (3, PlayerPrefs.GetInt ("WORLD_SELECTED"));
		Assert.True (Candado ("PanelWorlds/World4"));
	}

	[Fact]
	public void NivelesMuestranCandadosPuntosYEtiquetasDelMundoElegido () {
		// Points on world 1 level 1 are expected to open Level2 of that world but not Level3. The
		// same points fill the level button and the summary panel.
		PlayerPrefs.SetInt ("W1L1_POINTS", 50);
		PlayerPrefs.SetInt ("W2L1_POINTS", 7);
		PlayerPrefs.SetString ("BOSS1_STATUS", "DEAD");
		Abrir ();
		Pulsar ("btnPlay");
		Pulsar ("World1");
		Motor.Frame ();
		Assert.Equal ("World 1", Texto ("PanelLevels/lblWorld"));
		Assert.False (Candado ("PanelLevels/Level1/btnLvl") || Candado ("PanelLevels/Level2/btnLvl"));
		Assert.True (Candado ("PanelLevels/Level3/btnLvl"));
		Assert.Equal ("50", Texto ("PanelLevels/Level1/btnLvl/puntos"));
		Assert.Equal ("Level 2", Texto ("PanelLevels/Level2/btnLvl/txtLvl"));
		Assert.Equal ("World 1", Texto ("PanelLevels/panelNiveles/MundoElegido"));
		Assert.Equal ("50", Texto ("PanelLevels/panelNiveles/Puntuacion1"));

		Juego.Tecla ("escape", 0f);
		// After escape, choosing World2 redraws the same level buttons with world 2's points and
		// title, so labels follow the selected world.
		Pulsar ("World2");
		Motor.Frame ();
		Assert.True (Candado ("PanelLevels/Level3/btnLvl"));
		Assert.Equal ("7", Texto ("PanelLevels/Level1/btnLvl/puntos"));
		Assert.Equal ("World 2", Texto ("PanelLevels/panelNiveles/MundoElegido"));
		Assert.Equal ("7", Texto ("PanelLevels/panelNiveles/Puntuacion1"));

		// With LevelsUnlocked set, DesbloquearNiveles is expected to clear the Level18 lock as
		// well.
		menu.LevelsUnlocked = true;
		menu.DesbloquearNiveles ();
		Assert.False (Candado ("PanelLevels/Level18/btnLvl"));
	}

	[Fact]
	public void NivelAbiertoMuestraLaCargaYPideSuEscena () {
		Abrir ();
		Pulsar ("btnPlay");
		Pulsar ("World1");
		Pulsar ("Level2/btnLvl");
		Assert.False (PlayerPrefs.HasKey ("LEVEL_SELECTED"));
		Assert.False (menu.PanelCarga.activeSelf);

		Pulsar ("Level1/btnLvl");
		// A locked level stored nothing. An open one stores LEVEL_SELECTED as the string "1" and
		// shows the loading panel. The bar is expected between 0.1 and 0.9 after one frame, and
		// W1L1 active within 0.3 s.
		Assert.Equal ("1", PlayerPrefs.GetString ("LEVEL_SELECTED"));
		Assert.True (menu.PanelCarga.activeSelf);
		Motor.Frame ();
		Assert.InRange (menu.ProgresoCarga.fillAmount, 0.1f, 0.9f);
		Motor.Esperar (0.3f);
		Assert.Equal ("W1L1", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void ArmasMuestranBloqueoSeleccionYSoloSeEligenLasPropias () {
		PlayerPrefs.SetInt ("Golden chain", 1);
		PlayerPrefs.SetString ("MAIN_ATTACK", "Golden chain");
		Abrir ();
		Pulsar ("btnSettings");
		GameObject armas = GameObject.FindGameObjectWithTag ("contenedorArmas");
		Image Arma (string n) { return armas.transform.Find (n).GetComponent<Image> (); }
		// Dual chain shows the shared locked sprite because only Golden chain is owned. Single
		// chain is expected unlocked with no key written for it.
		Assert.Same (menu.locked, Arma ("Dual chain").sprite);
		Assert.NotSame (menu.locked, Arma ("Golden chain").sprite);
		Assert.NotSame (menu.locked, Arma ("Single chain").sprite);
		Assert.NotSame (menu.locked, Arma ("selected").sprite);
		Assert.Equal (Arma ("Golden chain").transform.position, menu.selected.transform.position);
		Assert.Equal ("Golden chain: A chain worth double points", menu.descripcionArma.text);

		// Pressing the locked Dual chain leaves MAIN_ATTACK unchanged. Pressing Single chain
		// selects it and moves the marker and description with it.
		Pulsar ("Dual chain");
		Assert.Equal ("Golden chain", PlayerPrefs.GetString ("MAIN_ATTACK"));
		Pulsar ("Single chain");
		Assert.Equal ("Single chain", PlayerPrefs.GetString ("MAIN_ATTACK"));
		Assert.Equal (Arma ("Single chain").transform.position, menu.selected.transform.position);
		Assert.StartsWith ("Single chain: ", menu.descripcionArma.text);
	}

	[Fact]
	public void TiendaHabilitaPorCreditoYConfirmaOCancelaCompras () {
		PlayerPrefs.SetInt ("CREDITO", 8000);
		Abrir ();
		Pulsar ("btnSurvival");
		Pulsar ("btnGoToLives");
		Assert.True (Estado (menu.PanelShop, "shopFadeIn") && Estado (menu.PanelSurvival, "survivalFadeOut") && Arriba (menu.PanelShop));
		// With 8000 credit, lives, boomerang and laser can be bought, while no-ads and worlds 4
		// and 7 cannot. The lives label is current lives out of 10.
		Assert.True (menu.ShopBuyLives.interactable && menu.ShopBuyBoomerang.interactable && menu.ShopBuyLaser.interactable);
		Assert.False (menu.ShopBuyNoAds.interactable || menu.ShopBuyWorld4.interactable || menu.ShopBuyWorld7.interactable);
		Assert.Equal ("3 / 10", menu.ShopLivesLbl.text);

		Pulsar ("ShopBuyBoomerang");
		Assert.Equal ("You are buying 'Boomerang Weapon' for 7.500 points", Texto ("PanelConfirmBuy/titulo"));
		Pulsar ("btnCancel");
		Assert.False (menu.PanelConfirmBuy.activeSelf);
		Assert.Equal (8000, PlayerPrefs.GetInt ("CREDITO"));

		Pulsar ("ShopBuyBoomerang");
		Pulsar ("btnConfirm");
		// Traced: 8000 - 7500 leaves 500, which disables boomerang and laser. Buying a life then
		// raises lives from 3 to 4 and shows 0, so the life cost the remaining 500. Cancel before
		// that charged nothing.
		Assert.Equal (500, PlayerPrefs.GetInt ("CREDITO"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Boomerang"));
		Assert.False (menu.ShopBuyBoomerang.interactable || menu.ShopBuyLaser.interactable);
		Pulsar ("ShopBuyLives");
		Pulsar ("btnConfirm");
		Assert.Equal (4, PlayerPrefs.GetInt ("SURVLIVES"));
		Assert.Equal ("0", Texto ("PanelMain/totalPoints"));
		Assert.False (menu.ShopBuyLives.interactable);

		// CargarTienda reloads the shop after credit changes made outside it. No-ads plus laser
		// then take 20000 - 2500 = 17500.
		PlayerPrefs.SetInt ("CREDITO", 20000);
		menu.CargarTienda ();
		menu.BuyDeleteAds ();
		menu.ConfirmarCompra ();
		menu.BuyLaser ();
		menu.ConfirmarCompra ();
		Assert.Equal (1, PlayerPrefs.GetInt ("BLOCK_ADS"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Laser"));
		Assert.Equal (2500, PlayerPrefs.GetInt ("CREDITO"));
	}

	[Fact]
	public void PersonajesSeEligenOSeCompranPorCincoMil () {
		PlayerPrefs.SetInt ("CREDITO", 4000);
		Abrir ();
		Pulsar ("btnCharacters");
		string Ruta (string pj) { return "PanelChars/ScrollChars/Viewport/Content/" + pj; }
		Assert.Equal ("Select", Texto (Ruta ("Dennis") + "/titulo"));
		// Colors are compared through ToString, which prints each channel to three decimals, so
		// the 0.95 float still matches.
		Assert.Equal (new Color (1f, 0.95f, 0f, 1).ToString (), Objeto (Ruta ("Dennis")).GetComponent<Image> ().color.ToString ());
		Assert.Equal ("5.000 points", Texto (Ruta ("Chibi") + "/titulo"));
		// At 4000 credit Chibi's 5000 price is out of reach and its button is disabled, yet Amy
		// can be selected at once.
		Assert.False (Objeto (Ruta ("Chibi")).GetComponent<Button> ().enabled);
		Pulsar ("Amy");
		Assert.Equal ("Amy", PlayerPrefs.GetString ("CHAR_SELECTED"));

		PlayerPrefs.SetInt ("CREDITO", 6000);
		Pulsar ("btnCharsBack");
		Motor.Esperar (1.6f);
		Pulsar ("btnShop");
		Pulsar ("btnGoToChars");
		Assert.True (Estado (menu.PanelChars, "CharsFadeIn") && Arriba (menu.PanelChars));
		// An unowned character opens the confirm panel instead of being selected. After buying,
		// 6000 - 5000 = 1000 is left, the card reads Select, and a second press selects Rose.
		Pulsar ("Rose");
		Assert.Equal ("Amy", PlayerPrefs.GetString ("CHAR_SELECTED"));
		Assert.Equal ("You are buying 'Rose' character for 5.000 points", Texto ("PanelConfirmBuy/titulo"));
		Pulsar ("btnConfirm");
		Assert.Equal (1, PlayerPrefs.GetInt ("CHAR_ROSE"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("CREDITO"));
		Assert.Equal ("Select", Texto (Ruta ("Rose") + "/titulo"));
		Pulsar ("Rose");
		Assert.Equal ("Rose", PlayerPrefs.GetString ("CHAR_SELECTED"));
		Motor.Esperar (2f);
		Juego.Tecla ("escape", 0f);
		Assert.False (Motor.Terminado);
		Assert.True (Estado (menu.PanelChars, "CharsFadeOut"));
	}

	[Fact]
	public void CorazonesDeSupervivenciaSiguenLasVidas () {
		PlayerPrefs.SetInt ("SURVLIVES", 4);
		Abrir ();
		Pulsar ("btnSurvival");
		for (int i = 1; i <= 10; i++) {
			// Heart i shows the full sprite while i is at most the stored lives. With 4 lives, h1
			// to h4 are full and h5 to h10 empty.
			Sprite esperado = i <= 4 ? menu.CorazonOK : menu.CorazonKO;
			Assert.Same (esperado, menu.CorazonesSurvival.transform.Find ("h" + i).GetComponent<Image> ().sprite);
		}
	}

	[Fact]
	public void DecoracionAntorchaCupulaYRotacion () {
		Abrir ();
		GameObject antorcha = GameObject.Find ("Torch");
		Torchelight luz = antorcha.GetComponent<Torchelight> ();
		// Out-of-range intensities are expected back at the bounds after one frame: 10 becomes 3
		// and -1 becomes 0.
		luz.IntensityLight = 10f;
		Motor.Frame ();
		Assert.Equal (3f, luz.IntensityLight);
		luz.IntensityLight = -1f;
		Motor.Frame ();
		Assert.Equal (0f, luz.IntensityLight);

		GameObject cupula = GameObject.Find ("Cupula");
		Mesh malla = cupula.GetComponent<MeshFilter> ().mesh;
		// The dome mesh is expected with its first normal along +Z and two triangles over four
		// vertices. Its MeshCollider is expected to share the same Mesh object.
		Assert.Equal (Vector3.forward, malla.normals[0]);
		Assert.Equal (new[] { 1, 0, 2, 2, 0, 3 }, malla.GetTriangles (0));
		Assert.Same (malla, cupula.GetComponent<MeshCollider> ().sharedMesh);

		rotacion giro = cupula.GetComponent<rotacion> ();
		// rotarX is set to -30, yet the expected rotation after one second is only a 5 degree turn
		// about Y, with no X turn in it.
		giro.rotarX = -30f;
		Quaternion antes = cupula.transform.rotation;
		Motor.Esperar (1f);
		Assert.True (cupula.transform.rotation == antes * Quaternion.Euler (0, 5, 0));
	}
}
