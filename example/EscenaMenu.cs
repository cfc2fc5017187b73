/*
 * Builds the menu scene in one pass: a camera, a canvas, and a controlMenu whose fields are filled
 * with the panels, texts, buttons and blank sprites made by the Piezas helpers. Each button's
 * listener is a controlMenu method, so this wiring decides which menu method a press reaches. Of
 * the panels made with Panel, only PanelMain starts in its fade-in state; the rest start in their
 * fade-out, which Piezas.Oculto and Juego read as hidden until their animator plays another state.
 * Loop lambdas capture a per-iteration copy, so each button passes its own number or name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Piezas;

/// <summary>Builds scene "menu" as the scripts expect it: controlMenu with every field set, its panels and buttons.</summary>
public static class EscenaMenu {

	/// <summary>
	/// Index i pairs a weapon name with DescripcionArmas[i] and with the sprite "arma" + i, so both
	/// arrays must keep the same length and order.
	/// </summary>
	public static readonly string[] Armas = { "Single chain", "Golden chain", "Dual chain", "Shotgun", "Boomerang", "Laser" };
	static readonly string[] DescripcionArmas = {
		"One chain that rises from the player",
		"A chain worth double points",
		"Two chains side by side",
		"A shot that flies up",
		"A boomerang that goes through the balls",
		"A beam that stays for two seconds"
	};
	/// <summary>
	/// EscenaNivel turns these names into character prefabs with ConvertAll, which keeps the order,
	/// so the menu's character buttons and a level's personajes array list the characters in the
	/// same order.
	/// </summary>
	public static readonly string[] Personajes = { "Dennis", "Amy", "Chibi", "Goblin", "Tauro", "Rose" };

	/// <summary>
	/// Juego.Registrar registers this as the "menu" scene builder. The canvas and menu.locked are
	/// set before they are used, because the world and level buttons take menu.locked as their lock
	/// sprite.
	/// </summary>
	public static void Construir () {
		Camara (new Vector3 (0, 1, -10));
		GameObject canvas = UI ("Canvas", null);
		GameObject menuObj = Objeto ("controlMenu", null, Vector3.zero);
		controlMenu menu = menuObj.AddComponent<controlMenu> ();

		menu.SpriteFondo = Imagen ("SpriteFondo", canvas.transform);
		menu.background = Textura ("fondoMenu", 1920, 1080);
		menu.locked = Sprite ("locked");
		menu.CorazonOK = Sprite ("corazonOK");
		menu.CorazonKO = Sprite ("corazonKO");
		// Index 0 holds the on sprite and index 1 the off sprite, for sound and music alike.
		menu.imgSonido = new[] { Sprite ("sonidoOn"), Sprite ("sonidoOff") };
		menu.imgMusica = new[] { Sprite ("musicaOn"), Sprite ("musicaOff") };

		// Main
		GameObject main = Panel ("PanelMain", canvas.transform, "mainFadeIn", "mainFadeOut", true);
		menu.PanelMain = main;
		menu.totalPoints = Texto ("totalPoints", main.transform);
		Boton ("btnPlay", main.transform, menu.Jugar);
		Boton ("btnSettings", main.transform, menu.Settings);
		Boton ("btnSurvival", main.transform, menu.Survival);
		Boton ("btnShop", main.transform, menu.Shop);
		Boton ("btnCharacters", main.transform, menu.Characters);

		// Worlds: the first three open by progress, 4-7 are for sale and never open
		GameObject mundos = Panel ("PanelWorlds", canvas.transform, "worldsFadeIn", "worldsFadeOut", false);
		menu.PanelWorlds = mundos;
		menu.Worlds = new GameObject[7];
		// Names run World1..World7 while the array index is i - 1. The copy n is needed because a
		// C# for variable is shared across iterations: a lambda closing over i would see 8 in
		// every button.
		for (int i = 1; i <= 7; i++) {
			int n = i;
			menu.Worlds[i - 1] = Boton ("World" + i, mundos.transform, () => menu.OpenWorld (n)).gameObject;
			// Juego.Mostrar reports a button as "(locked)" while its child named "locked" is
			// active.
			Imagen ("locked", menu.Worlds[i - 1].transform, menu.locked);
		}
		Boton ("btnWorldsBack", mundos.transform, menu.JugarBack);

		// Levels
		GameObject niveles = Panel ("PanelLevels", canvas.transform, "levelsFadeIn", "levelsFadeOut", false);
		menu.PanelLevels = niveles;
		Texto ("lblWorld", niveles.transform);
		menu.Levels = new GameObject[18];
		// Each LevelN holder wraps a button named btnLvl, so that name repeats 18 times and Juego
		// lists it as "Level2/btnLvl". The level goes to CargarNivel as text, "1" to "18".
		for (int i = 1; i <= 18; i++) {
			string n = i.ToString ();
			GameObject nivel = UI ("Level" + i, niveles.transform);
			Button btn = Boton ("btnLvl", nivel.transform, () => menu.CargarNivel (n));
			Imagen ("locked", btn.transform, menu.locked);
			Texto ("puntos", btn.transform);
			Texto ("txtLvl", btn.transform);
			menu.Levels[i - 1] = nivel;
		}
		Boton ("btnLevelsBack", niveles.transform, menu.LevelsBack);
		GameObject puntuaciones = UI ("panelNiveles", niveles.transform);
		panelNiveles panel = puntuaciones.AddComponent<panelNiveles> ();
		panel.MundoElegido = Texto ("MundoElegido", puntuaciones.transform);
		panel.Puntuaciones = new Text[18];
		// Puntuacion1..Puntuacion18 are created in order, so Puntuaciones[i] is the text for level
		// i + 1.
		for (int i = 0; i < 18; i++) { panel.Puntuaciones[i] = Texto ("Puntuacion" + (i + 1), puntuaciones.transform); }

		// Settings: sound, music and the weapons
		GameObject ajustes = Panel ("PanelSettings", canvas.transform, "SettingsFadeIn", "settingsFadeOut", false);
		menu.PanelSettings = ajustes;
		menu.btnSonido = Boton ("btnSonido", ajustes.transform, menu.ChangeSound);
		menu.btnMusica = Boton ("btnMusica", ajustes.transform, menu.ChangeMusic);
		GameObject armas = UI ("Armas", ajustes.transform);
		armas.tag = "contenedorArmas";
		for (int i = 0; i < Armas.Length; i++) {
			// The key joins name and description with "#", for example "Laser#A beam that stays
			// for two seconds", and is the single argument CambiarArma receives.
			string clave = Armas[i] + "#" + DescripcionArmas[i];
			Image arma = Imagen (Armas[i], armas.transform, Sprite ("arma" + i));
			// Icons sit 100 units apart along x: 0, 100, and so on up to 500 for the sixth weapon.
			arma.transform.localPosition = new Vector3 (100 * i, 0, 0);
			// Weapon icons take an EventTrigger instead of a Button, so Juego.Click reaches them
			// through OnPointerClick, and Mostrar lists them without the disabled or locked marks.
			AlPulsar (arma.gameObject, () => menu.CambiarArma (clave));
		}
		menu.selected = Imagen ("selected", armas.transform, Sprite ("seleccion")).gameObject;
		menu.descripcionArma = Texto ("descripcionArma", ajustes.transform);
		Boton ("btnSettingsBack", ajustes.transform, menu.SettingsBack);

		// Survival
		GameObject survival = Panel ("PanelSurvival", canvas.transform, "survivalFadeIn", "survivalFadeOut", false);
		menu.PanelSurvival = survival;
		menu.MaxPointsSurvival = Texto ("MaxPointsSurvival", survival.transform);
		menu.CorazonesSurvival = UI ("CorazonesSurvival", survival.transform);
		// Ten heart images, h1..h10, start with no sprite; controlMenu receives only their
		// container.
		for (int i = 1; i <= 10; i++) { Imagen ("h" + i, menu.CorazonesSurvival.transform); }
		Boton ("btnStartSurvival", survival.transform, menu.StartSurvival);
		Boton ("btnGoToLives", survival.transform, menu.GoToLives);
		Boton ("btnSurvivalBack", survival.transform, menu.SurvivalBack);

		// Shop
		GameObject tienda = Panel ("PanelShop", canvas.transform, "shopFadeIn", "shopFadeOut", false);
		menu.PanelShop = tienda;
		menu.ShopLivesLbl = Texto ("ShopLivesLbl", tienda.transform);
		menu.ShopBuyLives = Boton ("ShopBuyLives", tienda.transform, menu.BuySurvivalLive);
		menu.ShopBuyNoAds = Boton ("ShopBuyNoAds", tienda.transform, menu.BuyDeleteAds);
		// The four world purchases share the Tienda handler, and the listener passes it no
		// argument.
		menu.ShopBuyWorld4 = Boton ("ShopBuyWorld4", tienda.transform, menu.Tienda);
		menu.ShopBuyWorld5 = Boton ("ShopBuyWorld5", tienda.transform, menu.Tienda);
		menu.ShopBuyWorld6 = Boton ("ShopBuyWorld6", tienda.transform, menu.Tienda);
		menu.ShopBuyWorld7 = Boton ("ShopBuyWorld7", tienda.transform, menu.Tienda);
		menu.ShopBuyBoomerang = Boton ("ShopBuyBoomerang", tienda.transform, menu.BuyBoomerang);
		menu.ShopBuyLaser = Boton ("ShopBuyLaser", tienda.transform, menu.BuyLaser);
		Boton ("btnGoToChars", tienda.transform, menu.GoToChars);
		Boton ("btnShopBack", tienda.transform, menu.ShopBack);

		// Characters
		GameObject personajes = Panel ("PanelChars", canvas.transform, "CharsFadeIn", "CharsFadeOut", false);
		menu.PanelChars = personajes;
		// The innermost UI call runs first, so ScrollChars is created under the panel, Viewport
		// under ScrollChars, and Content under Viewport.
		GameObject contenido = UI ("Content", UI ("Viewport", UI ("ScrollChars", personajes.transform).transform).transform);
		foreach (string nombre in Personajes) {
			string n = nombre;
			// n is a fresh copy per iteration, so each character button passes its own name.
			Button pj = Boton (nombre, contenido.transform, () => menu.SelectChar (n));
			Texto ("titulo", pj.transform);
			Texto ("name", pj.transform, nombre);
		}
		Boton ("btnCharsBack", personajes.transform, menu.CharactersBack);

		// Purchase confirmation and loading
		menu.PanelConfirmBuy = UI ("PanelConfirmBuy", canvas.transform);
		Texto ("titulo", menu.PanelConfirmBuy.transform);
		Boton ("btnConfirm", menu.PanelConfirmBuy.transform, menu.ConfirmarCompra);
		Boton ("btnCancel", menu.PanelConfirmBuy.transform, menu.CancelarCompra);
		menu.PanelConfirmBuy.SetActive (false);
		menu.PanelCarga = UI ("PanelCarga", canvas.transform);
		menu.ProgresoCarga = Imagen ("ProgresoCarga", menu.PanelCarga.transform);
		// A fill of 0 starts the loading bar empty.
		menu.ProgresoCarga.fillAmount = 0f;

		// Decoration: the torch and its slider, the dome
		GameObject antorcha = Objeto ("Torch", null, new Vector3 (-4, 0, 2));
		Con<Torchelight> (antorcha, t => { t.IntensityLight = 1.5f; t.MaxLightIntensity = 3f; });
		// TorchSlider points back at the torch object it sits on.
		Con<TorchSlider> (antorcha, s => { s.TorcheObj = antorcha; s.SkinSlider = new GUISkin (); });
		GameObject cupula = Objeto ("Cupula", null, new Vector3 (0, 0, 20));
		// Con with no setup still returns the new component, so sharedMesh is set on that
		// component.
		Con<MeshFilter> (cupula).sharedMesh = MallaCupula ();
		cupula.AddComponent<MeshCollider> ();
		cupula.AddComponent<ReverseNormals> ();
		Con<rotacion> (cupula, r => r.rotarY = 5f);
		cupula.AddComponent<moverObjetosMenu> ();
	}

	/// <summary>One quad: four vertices, two triangles, normals facing out.</summary>
	static Mesh MallaCupula () {
		// The two triangles (0,1,2) and (0,2,3) cover the unit square in the z = 0 plane, split
		// along the diagonal from vertex 0 to vertex 2.
		var malla = new Mesh { name = "cupula" };
		malla.vertices = new[] { new Vector3 (0, 0, 0), new Vector3 (1, 0, 0), new Vector3 (1, 1, 0), new Vector3 (0, 1, 0) };
		malla.normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
		malla.SetTriangles (new[] { 0, 1, 2, 0, 2, 3 }, 0);
		return malla;
	}
}
