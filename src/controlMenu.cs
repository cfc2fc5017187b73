/*
 * Drives a main menu scene built from UI panels that are swapped by bringing one to the front and
 * playing fade animations, while sitioActual records which panel is showing so the Escape key can
 * step back. Player progress, settings, credit and purchases all live in PlayerPrefs, which is the
 * only state shared with the game scenes. Start fills in default keys before any panel reads them,
 * and every unlock check reads the same keys: boss status, per-level points and owned-item flags.
 * Shop purchases go through two steps: a Buy method stores a price and a type, and ConfirmarCompra
 * later reads them back. Level scenes load asynchronously behind a progress bar, and two HTTP
 * requests store ad settings for later scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// Each panel-switch method moves its panel to sibling index 12 so that it renders over
/// lower-indexed siblings on the canvas, then plays the fade-in and fade-out clips by name.
/// </summary>
public class controlMenu : MonoBehaviour {
	public GameObject PanelSettings;
	public GameObject PanelMain;
	public GameObject PanelWorlds;
	public GameObject PanelLevels;
	public GameObject PanelSurvival;
	public GameObject PanelShop;
	public GameObject PanelCarga;
	public GameObject PanelChars;

	/// <summary>
	/// Worlds is indexed from 0 while world numbers start at 1, so Worlds[i] is world i+1;
	/// Levels[i] is level i+1 of the selected world.
	/// </summary>
	public GameObject[] Worlds;
	public GameObject[] Levels;

	public GameObject CorazonesSurvival;

	public Button btnSonido;
	/// <summary>
	/// Index 0 is shown while the setting is on (pref 1) and index 1 while it is off (pref 0);
	/// imgMusica follows the same rule.
	/// </summary>
	public Sprite[] imgSonido;
	public Button btnMusica;
	public Sprite[] imgMusica;

	public Sprite CorazonOK;
	public Sprite CorazonKO;

	/// <summary>
	/// When set, these flags skip the progress checks in DesbloquearNiveles and in
	/// DesbloquearMundos/OpenWorld.
	/// </summary>
	public bool LevelsUnlocked;
	public bool WorldsUnlocked;

	public Text totalPoints;

	public Sprite locked;

	public GameObject selected;
	public Text descripcionArma;

	public Text MaxPointsSurvival;

	public bool DeletePlayerPrefs;

	public Text ShopLivesLbl;
	public Button ShopBuyLives;
	public Button ShopBuyNoAds;
	public Button ShopBuyWorld4;
	public Button ShopBuyWorld5;
	public Button ShopBuyWorld6;
	public Button ShopBuyWorld7;
	public Button ShopBuyBoomerang;
	public Button ShopBuyLaser;

	public GameObject PanelConfirmBuy;

	/// <summary>
	/// Holds one of MAIN, MUNDOS, NIVELES, SETTINGS, SURVIVAL, SHOP or CHARACTERS; Update reads it
	/// to choose what Escape does.
	/// </summary>
	private string sitioActual = "MAIN";

	private PointerEventData eventData;

	public Image ProgresoCarga;
	/// <summary>
	/// Set by CargarNivel and polled by the loadLevel coroutine, which is the only code that lets
	/// the loaded scene activate.
	/// </summary>
	private AsyncOperation asyncLoad;

	public Image SpriteFondo;
	public Texture2D background;

	// Use this for initialization
	void Start () {
		// The wipe runs before InicializaVariables, so a reset install gets fresh defaults in the
		// same frame.
		if (DeletePlayerPrefs) { PlayerPrefs.DeleteAll(); }

		PanelCarga.SetActive (false);

		PanelMain.transform.SetSiblingIndex (12);

		// This must come before the MUSIC and SOUND reads below, because on first run those keys
		// exist only after it has run.
		InicializaVariables ();

		CambiarImagenesSonido ();

		CargarBackground ();

		LlamarServidor ();

		if (PlayerPrefs.GetInt("MUSIC") == 0) { SilenciarMusica(true); }

		MaxPointsSurvival.text = "Your higher score: " + PlayerPrefs.GetInt("survival_POINTS");

		RecargarPuntosTotales ();
	}

	void Update(){
		// The checks are separate ifs, so their order matters: LevelsBack sets MUNDOS, but the
		// MUNDOS check has already run, so one press goes back one screen only.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(sitioActual == "MUNDOS"){
				JugarBack();
			}
			if(sitioActual == "NIVELES"){
				LevelsBack();
			}
			if(sitioActual == "MAIN"){
				Application.Quit();
			}
			if(sitioActual == "SETTINGS"){
				SettingsBack();
			}
			if(sitioActual == "SURVIVAL"){
				SurvivalBack();
			}
			if(sitioActual == "SHOP"){
				ShopBack();
			}
			if(sitioActual == "CHARACTERS"){
				CharactersBack();
			}
		}
	}

	/// <summary>
	/// Cancelling a RetrasarMain still pending from a back transition stops sitioActual from being
	/// reset to MAIN 1.5 seconds after the player has entered this panel.
	/// </summary>
	public void Jugar(){
		PanelWorlds.transform.SetSiblingIndex (12);
		PanelWorlds.GetComponent<Animator> ().Play ("worldsFadeIn");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeOut");
		DesbloquearMundos ();
		CancelInvoke ("RetrasarMain");
		sitioActual = "MUNDOS";
	}
	public void Tienda(){
		
	}
	public void Settings(){
		PanelSettings.transform.SetSiblingIndex (12);
		PanelSettings.GetComponent<Animator> ().Play ("SettingsFadeIn");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeOut");
		CargarArmas ();
		CancelInvoke ("RetrasarMain");
		sitioActual = "SETTINGS";
	}
	public void Survival(){
		PanelSurvival.transform.SetSiblingIndex (12);
		PanelSurvival.GetComponent<Animator> ().Play ("survivalFadeIn");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeOut");
		LoadLivesSurvival ();
		CancelInvoke ("RetrasarMain");
		sitioActual = "SURVIVAL";
	}
	public void Shop(){
		PanelShop.transform.SetSiblingIndex (12);
		CargarTienda ();
		PanelShop.GetComponent<Animator> ().Play ("shopFadeIn");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeOut");
		CancelInvoke ("RetrasarMain");
		sitioActual = "SHOP";
	}
	public void Characters(){
		PanelChars.transform.SetSiblingIndex (12);
		PanelChars.GetComponent<Animator> ().Play ("CharsFadeIn");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeOut");
		CancelInvoke ("RetrasarMain");
		sitioActual = "CHARACTERS";
		CargarChars ();
	}

	public void SettingsBack(){
		// sitioActual becomes MAIN only after the 1.5 s fade, so an Escape pressed during the fade
		// runs this back step again instead of quitting the application.
		Invoke ("RetrasarMain", 1.5f);
		PanelMain.transform.SetSiblingIndex (12);
		PanelSettings.GetComponent<Animator>().Play("settingsFadeOut");
		PanelMain.GetComponent<Animator>().Play("mainFadeIn");
	}
	public void SurvivalBack(){
		Invoke ("RetrasarMain", 1.5f);
		PanelMain.transform.SetSiblingIndex (12);
		PanelSurvival.GetComponent<Animator>().Play("survivalFadeOut");
		PanelMain.GetComponent<Animator>().Play("mainFadeIn");
	}
	public void ShopBack(){
		Invoke ("RetrasarMain", 1.5f);
		PanelMain.transform.SetSiblingIndex (12);
		PanelShop.GetComponent<Animator>().Play("shopFadeOut");
		PanelMain.GetComponent<Animator>().Play("mainFadeIn");
	}
	public void JugarBack(){
		Invoke ("RetrasarMain", 1.5f);
		PanelMain.transform.SetSiblingIndex (12);
		PanelWorlds.GetComponent<Animator> ().Play ("worldsFadeOut");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeIn");
	}
	/// <summary>
	/// No delayed reset is needed here because the target is the worlds panel, not main, so the
	/// state is set at once.
	/// </summary>
	public void LevelsBack(){
		PanelWorlds.transform.SetSiblingIndex (12);
		PanelLevels.GetComponent<Animator> ().Play ("levelsFadeOut");
		PanelWorlds.GetComponent<Animator> ().Play ("worldsFadeIn");
		sitioActual = "MUNDOS";
	}
	public void CharactersBack(){
		Invoke ("RetrasarMain", 1.5f);
		PanelMain.transform.SetSiblingIndex (12);
		PanelChars.GetComponent<Animator> ().Play ("CharsFadeOut");
		PanelMain.GetComponent<Animator> ().Play ("mainFadeIn");
	}

	private void RetrasarMain(){
		sitioActual = "MAIN";
	}

	public void ChangeSound(){
		// A missing key reads as 0, so the first toggle on a key that was never written turns it
		// on.
		if (PlayerPrefs.GetInt ("SOUND") == 0) {
			PlayerPrefs.SetInt ("SOUND", 1);
		} else {
			PlayerPrefs.SetInt ("SOUND", 0);
		}

		CambiarImagenesSonido ();
	}
	public void ChangeMusic(){
		if (PlayerPrefs.GetInt ("MUSIC") == 0) {
			PlayerPrefs.SetInt ("MUSIC", 1);
		} else {
			PlayerPrefs.SetInt ("MUSIC", 0);
		}

		// The mute state is applied from the value just stored, so the camera AudioSource and the
		// pref stay in step.
		if (PlayerPrefs.GetInt ("MUSIC") == 0) { SilenciarMusica(true); }
		if (PlayerPrefs.GetInt ("MUSIC") == 1) { SilenciarMusica(false); }

		CambiarImagenesSonido ();
	}

	public void SilenciarMusica(bool silenciar){
		// The music is taken to be the AudioSource on the object tagged MainCamera; muting it
		// leaves the source playing.
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ().mute = silenciar;
	}

	public void CambiarImagenesSonido(){
		if (PlayerPrefs.GetInt ("SOUND") == 0) {
			btnSonido.image.sprite = imgSonido[1];
		} else {
			btnSonido.image.sprite = imgSonido[0];
		}
		if (PlayerPrefs.GetInt ("MUSIC") == 0) {
			btnMusica.image.sprite = imgMusica[1];
		} else {
			btnMusica.image.sprite = imgMusica[0];
		}
	}

	/// <summary>
	/// Only the first three entries are processed, because the method returns once i passes 2.
	/// Entry 0 is always open, and entry i opens when boss i is DEAD, world i's level 18 has
	/// points, or WorldsUnlocked is set. For example, i=1 checks BOSS1_STATUS and W1L18_POINTS to
	/// decide the lock on the second world.
	/// </summary>
	public void DesbloquearMundos(){
		int i = 0;
		foreach (GameObject world in Worlds) {
			if (i > 0) {
				if (PlayerPrefs.GetString ("BOSS" + i + "_STATUS") == "DEAD" || WorldsUnlocked == true || PlayerPrefs.GetInt ("W" + i + "L18_POINTS") > 0) {
					world.transform.FindChild ("locked").gameObject.SetActive (false);
				} else {
					world.transform.FindChild ("locked").gameObject.SetActive (true);
				}
			} else {
				world.transform.FindChild ("locked").gameObject.SetActive (false);
			}
			i++;

			if(i > 2){ return; }
		}
	}
	/// <summary>
	/// NumMundo is 1-based and values above 3 are ignored. World n opens under the same rule
	/// DesbloquearMundos uses for entry n-1. For example, NumMundo=2 checks BOSS1_STATUS and
	/// W1L18_POINTS, while world 1 always opens.
	/// </summary>
	public void OpenWorld(int NumMundo){
		if (NumMundo > 3) { return; }
		if (PlayerPrefs.GetString ("BOSS" + (NumMundo-1) + "_STATUS") == "DEAD" || NumMundo == 1 || WorldsUnlocked == true || PlayerPrefs.GetInt ("W" + (NumMundo-1).ToString () + "L18_POINTS") > 0) {
			// WORLD_SELECTED is stored before DesbloquearNiveles runs, because that method builds
			// every level key from it.
			PlayerPrefs.SetInt ("WORLD_SELECTED", NumMundo);
			PanelLevels.transform.SetSiblingIndex (12);
			PanelLevels.GetComponent<Animator> ().Play ("levelsFadeIn");
			PanelWorlds.GetComponent<Animator> ().Play ("worldsFadeOut");
			DesbloquearNiveles ();
			sitioActual = "NIVELES";
		}
	}

	/// <summary>
	/// Level 1 is always open, and level i opens when level i-1 of the selected world has points
	/// above 0. For example, with world 2 selected and i=3, the lock reads W2L2_POINTS and the
	/// score label shows W2L3_POINTS.
	/// </summary>
	public void DesbloquearNiveles(){
		PanelLevels.transform.FindChild ("lblWorld").GetComponent<Text> ().text = "World " + PlayerPrefs.GetInt ("WORLD_SELECTED").ToString ();
		int i = 1;
		foreach (GameObject Level in Levels) {
			string levelAnteriorPoints = "W" + PlayerPrefs.GetInt("WORLD_SELECTED").ToString() + "L" + (i-1) + "_POINTS";
			string levelActualPoints = "W" + PlayerPrefs.GetInt("WORLD_SELECTED").ToString() + "L" + i + "_POINTS";
			if (i > 1) {
				if (PlayerPrefs.GetInt(levelAnteriorPoints) > 0 || LevelsUnlocked == true) {
					Level.transform.FindChild ("btnLvl").FindChild ("locked").gameObject.SetActive (false);
				} else {
					Level.transform.FindChild ("btnLvl").FindChild ("locked").gameObject.SetActive (true);
				}
			} else {
				Level.transform.FindChild ("btnLvl").FindChild ("locked").gameObject.SetActive (false);
			}
			// A Transform converts to false when FindChild finds no child, so level entries
			// without the puntos or txtLvl child are skipped rather than throwing.
			if (Level.transform.FindChild ("btnLvl").FindChild ("puntos")) {
				Level.transform.FindChild ("btnLvl").FindChild ("puntos").gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt (levelActualPoints).ToString ();
			}
			if (Level.transform.FindChild ("btnLvl").FindChild ("txtLvl")) {
				Level.transform.FindChild ("btnLvl").FindChild ("txtLvl").gameObject.GetComponent<Text> ().text = "Level " + i;
			}
			i++;
		}
	}
	public void CargarNivel(string numeroNivel){
		// The lock overlay that DesbloquearNiveles set is treated as the unlock state, so that
		// method must have run for the current world first.
		if (PanelLevels.transform.FindChild ("Level" + numeroNivel).FindChild ("btnLvl").FindChild ("locked").gameObject.activeSelf == false) {
			// The scene name joins world and level, for example world 2 and "5" give scene W2L5.
			string nivelCargar = "W" + PlayerPrefs.GetInt ("WORLD_SELECTED").ToString() + "L" + numeroNivel;
			PlayerPrefs.SetString ("LEVEL_SELECTED", numeroNivel);

			PanelCarga.SetActive (true);
			asyncLoad = SceneManager.LoadSceneAsync (nivelCargar);
			// With activation held back, the load's progress stops at 0.9, which is why loadLevel
			// loops until that value before releasing the scene.
			asyncLoad.allowSceneActivation = false;
			StartCoroutine (loadLevel ());
		}
	}

	public void CargarArmas(){
		// The children of the object tagged contenedorArmas are weapon icons named after their
		// PlayerPrefs keys. Single chain never gets the locked sprite, and neither does the child
		// named selected, which is the marker.
		foreach (Transform arma in GameObject.FindGameObjectWithTag("contenedorArmas").transform) {
			if (PlayerPrefs.GetInt (arma.name) != 1 && arma.name != "Single chain" && arma.name != "selected") {
				arma.GetComponent<Image> ().sprite = locked;
			}
			if (arma.name == PlayerPrefs.GetString ("MAIN_ATTACK")) {
				// The marker is moved onto the icon whose name matches MAIN_ATTACK, and that
				// icon's EventTrigger click handling is then invoked.
				selected.GetComponent<RectTransform> ().position = arma.gameObject.GetComponent<RectTransform> ().position;
				arma.gameObject.GetComponent<EventTrigger> ().OnPointerClick (eventData);
			}
		}
	}
	public void CambiarArma(string descArma){
		// descArma must look like "weapon#description"; without a '#', splitDescripcion[1] throws
		// IndexOutOfRangeException.
		string[] splitDescripcion = descArma.Split ('#');
		string arma = splitDescripcion [0];
		string descripcion = splitDescripcion [1];

		// A locked weapon is ignored, so neither MAIN_ATTACK nor the marker changes.
		if (PlayerPrefs.GetInt (arma) != 1 && arma != "Single chain") {
			return;
		}

		PlayerPrefs.SetString ("MAIN_ATTACK", arma);
		selected.GetComponent<RectTransform> ().position = GameObject.FindGameObjectWithTag ("contenedorArmas").transform.FindChild (arma).gameObject.GetComponent<RectTransform> ().position;

		descripcionArma.text = arma + ": " + descripcion;
	}

	private void InicializaVariables(){
		// The banner is removed through the component on the main camera, which must be present or
		// this call throws.
		Camera.main.GetComponent <GoogleMobileAdsDemoScript>().EliminarBanner();

		if (!PlayerPrefs.HasKey ("MUSIC")) { PlayerPrefs.SetInt ("MUSIC", 1); }
		if (!PlayerPrefs.HasKey ("SOUND")) { PlayerPrefs.SetInt ("SOUND", 1); }
		if (!PlayerPrefs.HasKey ("CREDITO")) { PlayerPrefs.SetInt ("CREDITO", 0); }
		// The lives count goes back to 3 both when the key is missing and when it has reached 0 or
		// below, so survival always starts playable.
		if (!PlayerPrefs.HasKey ("SURVLIVES")) { PlayerPrefs.SetInt ("SURVLIVES", 3); } else { if (PlayerPrefs.GetInt ("SURVLIVES") <= 0) { PlayerPrefs.SetInt ("SURVLIVES", 3); } }
		if (!PlayerPrefs.HasKey ("AdsBloqueados")) { PlayerPrefs.SetInt ("AdsBloqueados", 0); }
		if (!PlayerPrefs.HasKey ("CHAR_SELECTED")) { PlayerPrefs.SetString ("CHAR_SELECTED", "Dennis"); }
		if (!PlayerPrefs.HasKey ("SHIELDS_ACUM")) { PlayerPrefs.SetInt ("SHIELDS_ACUM", 0); }
		if (!PlayerPrefs.HasKey ("LAST_AD")) { PlayerPrefs.SetInt ("LAST_AD", Int32.Parse(DateTime.Now.ToString("ddHHmmss"))); PlayerPrefs.SetFloat ("LAST_AD", 0f); } else { if (PlayerPrefs.GetFloat ("LAST_AD") > 0) { PlayerPrefs.SetInt ("LAST_AD", Int32.Parse (DateTime.Now.ToString ("ddHHmmss"))); PlayerPrefs.SetFloat ("LAST_AD", 0f); } }
		PlayerPrefs.SetInt ("LEVEL_EASY", 0);
		// Weapons are granted on every start when the matching world is finished, either by a DEAD
		// boss status or by points on that world's level 18. For example, W3L18_POINTS > 0 sets
		// Shotgun to 1.
		if (PlayerPrefs.GetString ("BOSS1_STATUS").ToString () == "DEAD") { PlayerPrefs.SetInt ("Golden chain", 1); }
		if (PlayerPrefs.GetString ("BOSS2_STATUS").ToString () == "DEAD") { PlayerPrefs.SetInt ("Dual chain", 1); }
		if (PlayerPrefs.GetString ("BOSS3_STATUS").ToString () == "DEAD") { PlayerPrefs.SetInt ("Shotgun", 1); }
		if (PlayerPrefs.GetString ("BOSS4_STATUS").ToString () == "DEAD") { PlayerPrefs.SetInt ("Boomerang", 1); }
		if (PlayerPrefs.GetString ("BOSS5_STATUS").ToString () == "DEAD") { PlayerPrefs.SetInt ("Laser", 1); }
		if (PlayerPrefs.GetInt ("W1L18_POINTS") > 0) { PlayerPrefs.SetInt ("Golden chain", 1); }
		if (PlayerPrefs.GetInt ("W2L18_POINTS") > 0) { PlayerPrefs.SetInt ("Dual chain", 1); }
		if (PlayerPrefs.GetInt ("W3L18_POINTS") > 0) { PlayerPrefs.SetInt ("Shotgun", 1); }
		if (PlayerPrefs.GetInt ("W4L18_POINTS") > 0) { PlayerPrefs.SetInt ("Boomerang", 1); }
		if (PlayerPrefs.GetInt ("W5L18_POINTS") > 0) { PlayerPrefs.SetInt ("Laser", 1); }
	}

	public void RecargarPuntosTotales(){
		totalPoints.text = PlayerPrefs.GetInt ("CREDITO").ToString ();
	}

	public void GoToLives(){
		PanelShop.transform.SetSiblingIndex (12);
		CargarTienda ();
		PanelShop.GetComponent<Animator> ().Play ("shopFadeIn");
		PanelSurvival.GetComponent<Animator> ().Play ("survivalFadeOut");
		sitioActual = "SHOP";
	}

	public void StartSurvival(){
		SceneManager.LoadScene ("survival");
	}

	/// <summary>
	/// Hearts h1 to h10 are filled up to the lives count; with 3 lives, h1 to h3 use CorazonOK and
	/// h4 to h10 use CorazonKO.
	/// </summary>
	public void LoadLivesSurvival(){
		for (int i = 1; i <= 10; i++) {
			if (PlayerPrefs.GetInt ("SURVLIVES") >= i) {
				CorazonesSurvival.transform.FindChild ("h" + i).gameObject.GetComponent<Image> ().sprite = CorazonOK;
			} else {
				CorazonesSurvival.transform.FindChild ("h" + i).gameObject.GetComponent<Image> ().sprite = CorazonKO;
			}
		}
	}

	public void CargarTienda(){
		// The label shows lives out of 10, the same cap the hearts panel displays and the lives
		// button checks.
		ShopLivesLbl.text = PlayerPrefs.GetInt("SURVLIVES").ToString() + " / 10";

		// Buying a life needs at least 500 credit and fewer than 10 lives.
		if (PlayerPrefs.GetInt("SURVLIVES") >= 10 || PlayerPrefs.GetInt("CREDITO") < 500){ 
			ShopBuyLives.interactable = false; 
		}
		if (PlayerPrefs.GetInt("CREDITO") < 10000){ 
			ShopBuyNoAds.interactable = false; 
		}
		ShopBuyWorld4.interactable = false;
		ShopBuyWorld5.interactable = false;
		ShopBuyWorld6.interactable = false;
		ShopBuyWorld7.interactable = false;
		if (PlayerPrefs.GetInt("Boomerang") == 1 || PlayerPrefs.GetInt("CREDITO") < 7500){ 
			ShopBuyBoomerang.interactable = false; 
		}
		if (PlayerPrefs.GetInt("Laser") == 1 || PlayerPrefs.GetInt("CREDITO") < 7500){ 
			ShopBuyLaser.interactable = false; 
		}
		RecargarPuntosTotales ();
	}

	public void BuySurvivalLive(){
		// The price and type are staged in PlayerPrefs so that ConfirmarCompra knows what to
		// charge and grant once the player accepts.
		PlayerPrefs.SetInt ("TEMP_PRICE", 500);
		PlayerPrefs.SetString ("BUY_TYPE", "SURV_LIVE");
		PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text = "You are buying 'Survival life' for 500 points";
		PanelConfirmBuy.SetActive (true);
	}
	public void BuyDeleteAds(){
		PlayerPrefs.SetInt ("TEMP_PRICE", 10000);
		PlayerPrefs.SetString ("BUY_TYPE", "DELETE_ADS");
		PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text = "You are buying 'Ads deleter' for 10.000 points";
		PanelConfirmBuy.SetActive (true);
	}

	public void BuyBoomerang(){
		PlayerPrefs.SetInt ("TEMP_PRICE", 7500);
		PlayerPrefs.SetString ("BUY_TYPE", "BOOMERANG");
		PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text = "You are buying 'Boomerang Weapon' for 7.500 points";
		PanelConfirmBuy.SetActive (true);
	}

	public void BuyLaser(){
		PlayerPrefs.SetInt ("TEMP_PRICE", 7500);
		PlayerPrefs.SetString ("BUY_TYPE", "LASER");
		PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text = "You are buying 'Laser Weapon' for 7.500 points";
		PanelConfirmBuy.SetActive (true);
	}

	public void ConfirmarCompra(){
		// The price is taken before the type is checked; the staged type then selects which owned
		// flag or counter changes.
		PlayerPrefs.SetInt ("CREDITO", PlayerPrefs.GetInt ("CREDITO") - PlayerPrefs.GetInt ("TEMP_PRICE"));

		if (PlayerPrefs.GetString ("BUY_TYPE") == "SURV_LIVE") {
			PlayerPrefs.SetInt ("SURVLIVES", PlayerPrefs.GetInt ("SURVLIVES") + 1);
		}

		if (PlayerPrefs.GetString ("BUY_TYPE") == "DELETE_ADS") {
			PlayerPrefs.SetInt ("BLOCK_ADS", 1);
		}

		if (PlayerPrefs.GetString ("BUY_TYPE") == "BOOMERANG") {
			PlayerPrefs.SetInt ("Boomerang", 1);
		}

		if (PlayerPrefs.GetString ("BUY_TYPE") == "LASER") {
			PlayerPrefs.SetInt ("Laser", 1);
		}

		if (PlayerPrefs.GetString ("BUY_TYPE") == "CHARACTER") {
			// The character name is recovered by stripping BuyChar's fixed title text, so these
			// two strings must match BuyChar exactly. For example, "You are buying 'Rose'
			// character for 5.000 points" gives "Rose", which becomes key CHAR_ROSE.
			string nombrePj = PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text.Replace("You are buying '", string.Empty);
			nombrePj = nombrePj.Replace("' character for 5.000 points", string.Empty);
			PlayerPrefs.SetInt ("CHAR_" + nombrePj.ToUpper(), 1);
			CargarChars ();
		}

		// The shop is refreshed after the purchase so the credit label and button states reflect
		// the new balance.
		CargarTienda ();
		PanelConfirmBuy.SetActive (false);
	}
	public void CancelarCompra(){
		PanelConfirmBuy.SetActive (false);
	}

	IEnumerator loadLevel(){
		// fillAmount follows the load progress from 0 to 0.9; yield return 0 waits one frame
		// between updates.
		while (asyncLoad.progress < 0.9f)
		{
			ProgresoCarga.GetComponent<Image>().fillAmount = (asyncLoad.progress);
			yield return 0;
		}
		asyncLoad.allowSceneActivation = true;
	}

	public void CargarBackground(){
		// The sprite covers the whole texture with its pivot at the bottom-left corner.
		SpriteFondo.sprite = Sprite.Create(background, new Rect(0, 0, background.width, background.height), new Vector2(0, 0));
	}

	// ******* SERVIDOR
	public void LlamarServidor(){
		string URL = "http://menu-config.example/ads";
		// The two requests run as separate coroutines, so either can finish first and neither
		// waits for the other.
		WWW www = new WWW (URL);
		StartCoroutine (WaitForRequest (www));

		string URLAdmob = "http://menu-config.example/admob";
		WWW wwwAdMob = new WWW (URLAdmob);
		StartCoroutine (ConsultarAdMob (wwwAdMob));
	}
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		string resultado = "230#60";
		// Fallback values are written before the response is checked, so AD_TIMER and AD_PROB
		// exist even when the request fails.
		PlayerPrefs.SetInt ("AD_TIMER", int.Parse ("230"));
		PlayerPrefs.SetInt ("AD_PROB", int.Parse ("60"));

		// A response is used only when there is no error and it contains '#'; it is read as
		// "timer#prob", and both parts go through int.Parse.
		if (www.error == null && www.data.Contains("#"))
		{
			resultado = www.data;

			char separador = '#';
			string[] splited = resultado.Split(separador);

			PlayerPrefs.SetInt ("AD_TIMER", int.Parse (splited[0]));
			PlayerPrefs.SetInt ("AD_PROB", int.Parse (splited[1]));
		}

		Debug.Log (PlayerPrefs.GetInt ("AD_TIMER").ToString() + " " + PlayerPrefs.GetInt ("AD_PROB").ToString ());
	}

	private IEnumerator ConsultarAdMob(WWW www)
	{
		yield return www;
		// Both AdMob keys are set to 0 first, so a failed request leaves them at 0 rather than at
		// the previous run's values.
		PlayerPrefs.SetInt ("ADMOB_BANNER", 0);
		PlayerPrefs.SetInt ("ADMOB_INTER", 0);
		string resultado = "0#0";

		if (www.error == null && www.data.Contains("#"))
		{
			resultado = www.data;

			char separador = '#';
			string[] splited = resultado.Split(separador);

			PlayerPrefs.SetInt ("ADMOB_BANNER", int.Parse (splited[0]));
			PlayerPrefs.SetInt ("ADMOB_INTER", int.Parse (splited[1]));
		}

		Debug.Log (PlayerPrefs.GetInt ("ADMOB_BANNER").ToString() + " " + PlayerPrefs.GetInt ("ADMOB_INTER").ToString ());
	}
	// ******* FIN SERVIDOR

	public bool IsNumeric(string s)
	{
		float output;
		// The parse result is discarded and only success is returned, for example "12" gives true
		// and "abc" gives false.
		return float.TryParse(s, out output);
	}

	private void CargarChars(){
		// Each child of the scroll content is one character card, named after the character; the
		// comparisons ignore case.
		GameObject PanelScrollChars = PanelChars.transform.FindChild("ScrollChars/Viewport/Content").gameObject;
		for (int i = 0; i < PanelScrollChars.transform.GetChildCount (); i++) {
			// Each card is first reset to the default colours, so a previously highlighted card
			// loses its highlight before the current selection is painted.
			PanelScrollChars.transform.GetChild (i).GetComponent<Image> ().color = new Color (0.10f, 0.18f, 0.24f, 1f);
			PanelScrollChars.transform.GetChild (i).FindChild ("titulo").GetComponent<Text>().color = new Color (0.69f, 0.56f, 0.27f, 1f);
			PanelScrollChars.transform.GetChild (i).FindChild ("name").GetComponent<Text>().color = new Color (1, 1, 1, 1);
			if (PanelScrollChars.transform.GetChild (i).name.ToLower () == PlayerPrefs.GetString ("CHAR_SELECTED").ToLower ()) {
				PanelScrollChars.transform.GetChild (i).GetComponent<Image> ().color = new Color (1f, 0.95f, 0f, 1);
				PanelScrollChars.transform.GetChild (i).FindChild ("titulo").GetComponent<Text>().color = new Color (0, 0, 0);
				PanelScrollChars.transform.GetChild (i).FindChild ("name").GetComponent<Text>().color = new Color (0, 0, 0);
			}
			// Dennis and Amy are always owned; Chibi, Goblin, Tauro and Rose count as owned only
			// when their CHAR_ flag is 1.
			if (
				(PanelScrollChars.transform.GetChild (i).name.ToLower () == "chibi" && PlayerPrefs.GetInt ("CHAR_CHIBI") == 1) ||
				(PanelScrollChars.transform.GetChild (i).name.ToLower () == "goblin" && PlayerPrefs.GetInt ("CHAR_GOBLIN") == 1) ||
				(PanelScrollChars.transform.GetChild (i).name.ToLower () == "tauro" && PlayerPrefs.GetInt ("CHAR_TAURO") == 1) ||
				(PanelScrollChars.transform.GetChild (i).name.ToLower () == "rose" && PlayerPrefs.GetInt ("CHAR_ROSE") == 1) ||
				PanelScrollChars.transform.GetChild (i).name.ToLower () == "dennis" || 
				PanelScrollChars.transform.GetChild (i).name.ToLower () == "amy"
			) {
				CambiarPanelPj(PanelScrollChars.transform.GetChild (i).gameObject, true);
			} else {
				CambiarPanelPj(PanelScrollChars.transform.GetChild (i).gameObject, false);
			}
		}
	}
	/// <summary>
	/// An owned card offers Select. An unowned card shows the 5000-point price, and its button is
	/// enabled only with enough credit: 4999 leaves it disabled, while 5000 enables it.
	/// </summary>
	private void CambiarPanelPj(GameObject panelPj, bool mostrar){
		if (mostrar) {
			panelPj.transform.FindChild ("titulo").GetComponent<Text>().text = "Select";
			panelPj.GetComponent<Button>().enabled = true;
		} else {
			panelPj.transform.FindChild ("titulo").GetComponent<Text>().text = "5.000 points";
			if (PlayerPrefs.GetInt ("CREDITO") < 5000) {
				panelPj.GetComponent<Button>().enabled = false;
			} else {
				panelPj.GetComponent<Button>().enabled = true;
			}
		}
	}

	public void BuyChar(string nombrePj){
		PlayerPrefs.SetInt ("TEMP_PRICE", 5000);
		PlayerPrefs.SetString ("BUY_TYPE", "CHARACTER");
		PanelConfirmBuy.transform.FindChild ("titulo").GetComponent<Text>().text = "You are buying '" + nombrePj + "' character for 5.000 points";
		PanelConfirmBuy.SetActive (true);
	}

	public void SelectChar(string nombrePj){
		// Selecting an unowned character that is neither free one opens the purchase confirmation
		// instead; otherwise the choice is stored and the cards are repainted.
		if (PlayerPrefs.GetInt ("CHAR_" + nombrePj.ToUpper ()) == 0 && nombrePj.ToLower () != "dennis" && nombrePj.ToLower () != "amy") { 
			BuyChar (nombrePj);
		} else {
			PlayerPrefs.SetString ("CHAR_SELECTED", nombrePj);
			CargarChars ();
		}
	}

	/// <summary>
	/// The order matters: ShopBack schedules RetrasarMain and Characters then cancels it, so
	/// sitioActual ends as CHARACTERS.
	/// </summary>
	public void GoToChars(){
		ShopBack ();
		Characters ();
	}
}
