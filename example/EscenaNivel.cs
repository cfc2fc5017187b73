/*
 * Builds one level scene from two numbers: mundo picks the background and the world extras, and
 * nivel sets the ball speed, with 18 selecting the boss setup; mundo 0 is survival. Every scene
 * gets the same frame, the characters, a controles object with its shot prefabs, and a
 * controlPartida under it whose HUD buttons call into both controllers. Objects meant to be
 * spawned later go to Motor.Prefab once their components are set; the rest stay in the scene as
 * built. Order matters: the ball built early is reused by world 3, the boss and survival, and
 * Survival finds the "Controles" root by name, so that root must already exist.
 */
using UnityEngine;
using UnityEngine.UI;
using static Piezas;

/// <summary>
/// Builds the level scenes WwLn, the boss levels WwL18 and "survival" (mundo 0) as the scripts expect
/// them. The play area: the player moves in x -6.1..15 at y 0, the floor's top is y 0, the walls'
/// inner faces x -8 and 17, the ceiling's underside y 11.
/// </summary>
public static class EscenaNivel {

	/// <summary>
	/// Registrar calls this with nivel 1..18 for worlds 1..3, and with (0, 0) for survival. Nivel
	/// 18 means a boss in any world.
	/// </summary>
	public static void Construir (int mundo, int nivel) {
		bool jefe = nivel == 18, survival = mundo == 0;
		Camara (new Vector3 (4.5f, 5f, -8f));

		// The frame: floor, walls, ceiling and the corners the camera must see
		Caja ("suelo", null, new Vector3 (4.5f, -0.5f, 0), new Vector3 (40, 1, 4));
		Caja ("paredIzq", null, new Vector3 (-8.5f, 6, 0), new Vector3 (1, 14, 4));
		Caja ("paredDer", null, new Vector3 (17.5f, 6, 0), new Vector3 (1, 14, 4));
		// The ceiling carries the same tag as world 2's unbreakable brick.
		Caja ("techo", null, new Vector3 (4.5f, 11.5f, 0), new Vector3 (40, 1, 4)).tag = "ladrilloEterno";
		// ref1 sits at the lower-left inner corner (-8, -0.5) and ref2 at the upper-right one (17,
		// 11). Each gets its own tag and a MeshRenderer.
		Objeto ("ref1", null, new Vector3 (-8, -0.5f, 0), "ref1").AddComponent<MeshRenderer> ();
		Objeto ("ref2", null, new Vector3 (17, 11, 0), "ref2").AddComponent<MeshRenderer> ();

		// The characters and their spawn
		Objeto ("spawnPersonajes", null, new Vector3 (8, 0, 0), "spawnPersonajes");
		gestionPersonajes personajes = Objeto ("gestionPersonajes", null, Vector3.zero).AddComponent<gestionPersonajes> ();
		personajes.SumarPosX = 0.5f;
		// ConvertAll keeps the order of EscenaMenu.Personajes, so index k is the same character in
		// the menu and in the level.
		personajes.personajes = System.Array.ConvertAll (EscenaMenu.Personajes, Personaje);

		// Controls with their shots, and the game controller under them
		string raiz = !jefe ? "Controles" : mundo == 2 ? "ControlesBoss2" : "ControlesBoss";
		GameObject controlesObj = Objeto (raiz, null, Vector3.zero);
		controles control = controlesObj.AddComponent<controles> ();
		// Both weapon chains are built with their controlCuerda disabled. They differ only in how
		// far right of the pivot their collider sits: 6.45 for the plain chain and 11.2 for the
		// golden one.
		control.cuerda = Cadena ("cuerda", 6.45f, 10f, 12f, false);
		control.cuerdaDorada = Cadena ("cuerdaDorada", 11.2f, 10f, 12f, false);
		// The laser has speed 0, so it gets no controlDisparo and does not fly, and its hit
		// component is enabled. Moving the collider centre down by 0.8 lowers its 10.8-tall box.
		control.laser = Disparo ("laser", new Vector3 (0.4f, 10.8f, 1), 0f, true);
		control.laser.GetComponent<BoxCollider> ().center = new Vector3 (0, -0.8f, 0);
		// A positive speed (10 and 6) gives these shots controlDisparo; their hit component starts
		// disabled.
		control.disparo = Disparo ("disparo", new Vector3 (0.5f, 0.5f, 1), 10f, false);
		control.boomerang = Disparo ("boomerang", new Vector3 (0.6f, 0.6f, 1), 6f, false);
		control.sonidoCuerda = Clip ("cuerda"); control.sonidoLaser = Clip ("laser");
		control.sonidoDisparo = Clip ("disparo"); control.sonidoBoomerang = Clip ("boomerang");

		GameObject canvas = UI ("Canvas", null);
		// controlPartida is parented under whichever controls root was chosen above and tagged
		// GameController.
		controlPartida partida = Objeto ("controlPartida", controlesObj.transform, Vector3.zero, "GameController").AddComponent<controlPartida> ();
		Marcador (partida, canvas.transform, control);
		Especiales (partida);
		partida.SonidoCadena = Clip ("especialCadena"); partida.SonidoCono = Clip ("especialCono");
		partida.SonidoMisil = Clip ("especialMisil"); partida.SonidoEspiral = Clip ("especialEspiral");
		partida.SonidoGanar = Clip ("ganar"); partida.SonidoPerder = Clip ("perder"); partida.SonidoPausa = Clip ("pausa");
		partida.SonidoBoss = Clip ("boss"); partida.DamageRecibido = Clip ("dañado");
		partida.SpriteFondo = Imagen ("SpriteFondo", canvas.transform);
		// The background name follows the world: fondo0 for survival, fondo1..fondo3 for the
		// levels.
		partida.background = Textura ("fondo" + mundo, 1920, 1080);
		// This starts empty and only Mundo3 replaces it.
		partida.Farolillos = new GameObject[0];

		// Speed grows 0.2 per level: level 1 gives 1.9, level 10 gives 3.7 and level 18 gives 5.3.
		// Survival passes nivel 0 and gets 1.7. In ordinary levels this ball stays in the scene.
		GameObject esfera = Esfera ("esfera", 1.9f + 0.2f * (nivel - 1), 3);
		// World extras are added before the boss and survival branches, so for W3L18 Mundo3 takes
		// this ball's explosion before the ball goes to Motor.Prefab.
		if (mundo == 2) { Mundo2 (); }
		if (mundo == 3) { Mundo3 (partida, esfera); }
		if (jefe) {
			// For the boss and for survival, the level ball goes to Motor.Prefab instead of
			// staying as a scene ball.
			Motor.Prefab (esfera);
			partida.panelBoss = UI ("panelBoss", canvas.transform);
			Texto ("titulo", partida.panelBoss.transform, "Boss of world " + mundo);
			Boton ("btnComenzarBoss", partida.panelBoss.transform, partida.ComenzarBoss);
			partida.LifeBar = Imagen ("LifeBar", canvas.transform);
			partida.CantidadVidaBoss = 20;
			partida.SecEntreEsferas = 15;
			partida.SpawnEsferas = Objeto ("SpawnEsferas", null, new Vector3 (4.5f, 7, 0));
			GameObject grande = Motor.Prefab (Esfera ("esferaBoss", 2.5f, 2));
			// The array is [big, small, big], with one big prefab referenced at both ends. The
			// small ball is faster (3 against 2.5) and has size 1 against 2.
			partida.EsferasBoss = new[] { grande, Motor.Prefab (Esfera ("esferaBossPequeña", 3f, 1)), grande };
		} else if (survival) {
			Motor.Prefab (esfera);
			Survival (canvas.transform, esfera);
		}
	}

	/// <summary>
	/// Only a BoxCollider is added; the position is local to padre when one is given.
	/// </summary>
	static GameObject Caja (string nombre, Transform padre, Vector3 posicion, Vector3 tamaño) {
		GameObject go = Objeto (nombre, padre, posicion);
		go.AddComponent<BoxCollider> ().size = tamaño;
		return go;
	}

	/// <summary>
	/// The collider is centred at y 1 with height 2, so it spans 0..2 above the pivot at the feet.
	/// The shield child starts inactive.
	/// </summary>
	static GameObject Personaje (string nombre) {
		GameObject pj = Objeto (nombre, null, Vector3.zero, "Player");
		pj.AddComponent<Animator> ();
		BoxCollider caja = pj.AddComponent<BoxCollider> ();
		caja.center = new Vector3 (0, 1, 0); caja.size = new Vector3 (1, 2, 1);
		Objeto ("cuerpo", pj.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer> ();
		Objeto ("Escudo", pj.transform, Vector3.zero).SetActive (false);
		return Motor.Prefab (pj);
	}

	/// <summary>A chain: its collider sits desplazamiento right of the pivot and rises from it as scale y grows.</summary>
	static GameObject Cadena (string nombre, float desplazamiento, float crecimiento, float alturaMaxima, bool activa) {
		// The collider spans local y 0..1, so scale y sets its height directly: at the starting
		// 0.05 the chain reaches 0.05 above the pivot.
		GameObject cadena = Objeto (nombre, null, Vector3.zero, "proyectil");
		cadena.transform.localScale = new Vector3 (1, 0.05f, 1);
		BoxCollider caja = cadena.AddComponent<BoxCollider> ();
		caja.center = new Vector3 (desplazamiento, 0.5f, 0); caja.size = new Vector3 (0.3f, 1, 1);
		controlCuerda cuerda = cadena.AddComponent<controlCuerda> ();
		// The weapon chains pass false and the special chain passes true.
		cuerda.crecimiento = crecimiento; cuerda.alturaMaxima = alturaMaxima; cuerda.enabled = activa;
		return Motor.Prefab (cadena);
	}

	/// <summary>A shot: controlAtaquesEsp for its hits, controlDisparo to fly up when it has a speed.</summary>
	static GameObject Disparo (string nombre, Vector3 tamaño, float velocidad, bool activo) {
		GameObject disparo = Objeto (nombre, null, Vector3.zero, "proyectil");
		disparo.AddComponent<BoxCollider> ().size = tamaño;
		// Every shot gets a 1-second InmunidadTempEsferas. Only the laser among the weapons, and
		// all the specials, start with this component enabled.
		Con<controlAtaquesEsp> (disparo, a => { a.enabled = activo; a.InmunidadTempEsferas = 1f; });
		// Shots with speed 0 (laser, cone, missile) get no controlDisparo. The 10.5 height limit
		// is half a unit under the ceiling's underside at 11.
		if (velocidad > 0) { Con<controlDisparo> (disparo, d => { d.velocidad = velocidad; d.alturaMaxima = 10.5f; }); }
		return Motor.Prefab (disparo);
	}

	/// <summary>A ball with its prizes, explosion and shadow; it starts falling from the left.</summary>
	static GameObject Esfera (string nombre, float velocidad, int tamaño) {
		// Every ball is tagged "esfera" and starts at (0, 7, 0). Each call builds its own prize,
		// explosion and shadow prefabs, so no two balls share them.
		GameObject esfera = Objeto (nombre, null, new Vector3 (0, 7, 0), "esfera");
		esfera.AddComponent<Rigidbody> ();
		esfera.AddComponent<SphereCollider> ();
		Con<movEsfera> (esfera, m => {
			// size and sizesQty both take tamaño. For example, the level ball passes 3.
			m.velX = velocidad; m.ComienzoDerecha = false; m.size = tamaño; m.sizesQty = tamaño; m.probabilidadPremio = 20;
			m.premios = new[] { Premio ("puntos"), Premio ("tiempo"), Premio ("slow"), Premio ("inmune"), Premio ("arma") };
			m.explosion = Motor.Prefab (Objeto ("explosion", null, Vector3.zero));
			// The component is added to the object Motor.Prefab returned and sets a 1-second
			// lifetime.
			m.explosion.AddComponent<DestroyAfterSecs> ().secsDuracion = 1f;
			m.SonidoExplosion = Clip ("explosion");
			m.sombra = Motor.Prefab (Objeto ("sombra", null, Vector3.zero));
		});
		return esfera;
	}

	static GameObject Premio (string tipo) {
		// tipoPremio is the same word as the name suffix, so "premio_slow" gets tipoPremio "slow".
		GameObject premio = Objeto ("premio_" + tipo, null, Vector3.zero, "premio");
		premio.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 0.6f);
		Con<gestionPremios> (premio, p => { p.tipoPremio = tipo; p.sonidoRecompensa = Clip ("premio"); });
		return Motor.Prefab (premio);
	}

	/// <summary>The HUD, its panels and buttons, wired to controlPartida and controles.</summary>
	static void Marcador (controlPartida partida, Transform canvas, controles control) {
		// The time label starts at "0". The message, the special button, atqTexto and the four
		// attack icons are created and then switched off.
		partida.txtPuntos = Texto ("txtPuntos", canvas);
		partida.txtTiempo = Texto ("txtTiempo", canvas, "0");
		partida.txtNivelActual = Texto ("txtNivelActual", canvas);
		partida.mensaje = Texto ("mensaje", canvas);
		partida.mensaje.gameObject.SetActive (false);
		partida.lblMultiplicador = Texto ("lblMultiplicador", canvas);
		Boton ("btnPausa", canvas, partida.Pausar);
		partida.btnAyuda = Boton ("btnAyuda", canvas, partida.VerPanelAyuda).gameObject;
		// Press and release are separate buttons, so a move keeps going until its Stop button is
		// clicked.
		Boton ("MoveLeft", canvas, control.MoveLeft);
		Boton ("StopLeft", canvas, control.StopLeft);
		Boton ("MoveRight", canvas, control.MoveRight);
		Boton ("StopRight", canvas, control.StopRight);
		partida.BotonNormal = Boton ("Fire", canvas, control.Fire);
		partida.BotonEspecial = Boton ("BotonEspecial", canvas, partida.EjecutarAtaqueEspecial);
		partida.BotonEspecial.gameObject.SetActive (false);
		partida.atqTexto = Texto ("atqTexto", canvas);
		partida.atqTexto.gameObject.SetActive (false);
		partida.atqCadena = Imagen ("atqCadena", canvas); partida.atqCono = Imagen ("atqCono", canvas);
		partida.atqMisiles = Imagen ("atqMisiles", canvas); partida.atqTaladro = Imagen ("atqTaladro", canvas);
		foreach (Image i in new[] { partida.atqCadena, partida.atqCono, partida.atqMisiles, partida.atqTaladro }) { i.gameObject.SetActive (false); }

		partida.panelPause = PanelPartida ("panelPause", canvas, "titulo1");
		// The pause button and btnReanudar call the same Pausar handler.
		Boton ("btnReanudar", partida.panelPause.transform, partida.Pausar);
		Boton ("btnRejugar", partida.panelPause.transform, partida.RejugarNivel);
		Boton ("btnMenu", partida.panelPause.transform, partida.GoMenu);
		partida.sonidoOn = Boton ("sonidoOn", partida.panelPause.transform, partida.ChangeSound).image;
		partida.sonidoOff = Boton ("sonidoOff", partida.panelPause.transform, partida.ChangeSound).image;
		partida.musicaOn = Boton ("musicaOn", partida.panelPause.transform, partida.ChangeMusic).image;
		partida.musicaOff = Boton ("musicaOff", partida.panelPause.transform, partida.ChangeMusic).image;

		partida.panelMuerte = PanelPartida ("panelMuerte", canvas, "titulo2");
		// btnRejugar and btnMenu repeat across panels. When more than one active object shares a
		// name, Juego.Ruta prefixes the parent, as in "panelMuerte/btnRejugar".
		Boton ("btnRejugar", partida.panelMuerte.transform, partida.RejugarNivel);
		Boton ("btnMenu", partida.panelMuerte.transform, partida.GoMenu);

		partida.panelCompletado = PanelPartida ("panelCompletado", canvas, "titulo3");
		Texto ("lbl1", partida.panelCompletado.transform);
		partida.txtPuntosFin = Texto ("txtPuntosFin", partida.panelCompletado.transform);
		Boton ("btnSiguiente", partida.panelCompletado.transform, partida.NextLevel);
		Boton ("btnRejugar", partida.panelCompletado.transform, partida.RejugarNivel);
		Boton ("btnMenu", partida.panelCompletado.transform, partida.GoMenu);

		partida.panelAyuda = PanelPartida ("panelAyuda", canvas, "titulo4");
		Texto ("texto", partida.panelAyuda.transform, "Watch a video to play this level easier");
		Boton ("btnVerVideo", partida.panelAyuda.transform, partida.AceptarAyuda);
		// Closing calls VerPanelAyuda, the same handler as btnAyuda on the HUD.
		Boton ("btnCerrarAyuda", partida.panelAyuda.transform, partida.VerPanelAyuda);
		GameObject resultado = UI ("videoResult", partida.panelAyuda.transform);
		Texto ("desc", resultado.transform, "Video watched: the level will be easier");
		Boton ("btnAceptarVideo", resultado.transform, partida.AceptarFinAyuda);
		// The video result sits inside panelAyuda and starts inactive, separately from the panel.
		resultado.SetActive (false);
	}

	static GameObject PanelPartida (string nombre, Transform canvas, string titulo) {
		// Game panels have no Animator and start inactive, so Oculto never applies to them; only
		// SetActive shows or hides them.
		GameObject panel = UI (nombre, canvas);
		Texto (titulo, UI ("cabecera", panel.transform).transform);
		panel.SetActive (false);
		return panel;
	}

	/// <summary>The four special attacks.</summary>
	static void Especiales (controlPartida partida) {
		// The special chain is built enabled, with its collider 17.52 right of its pivot.
		partida.EspecialCadena = Cadena ("EspecialCadena", 17.52f, 10f, 12f, true);
		partida.EspecialTaladro = Disparo ("TaladroEspiral", Vector3.one, 6f, true);
		// The cone and the missile have speed 0, so they get no controlDisparo, and their own
		// components are added after Disparo returns.
		GameObject cono = Disparo ("Cono", Vector3.one, 0f, true);
		cono.AddComponent<proyectilCono> ();
		partida.EspecialCono = cono;
		GameObject misil = Disparo ("Misil", new Vector3 (0.5f, 0.5f, 1), 0f, true);
		// The missile moves itself (objetoMover is the missile), and EnemigoEncontrar holds the
		// same string as the balls' tag.
		Con<seguirObjeto> (misil, s => { s.objetoMover = misil; s.EnemigoEncontrar = "esfera"; s.speed = 6f; });
		partida.EspecialMisiles = misil;
	}

	/// <summary>
	/// World 2: a piston, bricks (two under a father, one alone, one eternal), a group whose "destroyParent"
	/// takes it whole, a bomb that does not split, hung still like the bricks, and a moving platform.
	/// </summary>
	static void Mundo2 () {
		// At x -4 and -3 with height 0.5, the bricks span y 9.25..9.75, below the ceiling's
		// underside at 11.
		Piston ();
		GameObject padre = Objeto ("ladrillos", null, new Vector3 (-4, 9.5f, 0));
		for (int i = 0; i < 2; i++) {
			GameObject ladrillo = Caja ("ladrillo", padre.transform, new Vector3 (i, 0, 0), new Vector3 (1, 0.5f, 1));
			ladrillo.tag = "ladrillo";
			// Both children point to padre as their father, while the lone brick below gets no
			// fatherObj.
			ladrillo.AddComponent<blinkCollision> ().fatherObj = padre;
		}
		GameObject solo = Caja ("ladrillo", null, new Vector3 (1, 9.5f, 0), new Vector3 (1, 0.5f, 1));
		solo.tag = "ladrillo";
		solo.AddComponent<blinkCollision> ();
		Caja ("ladrilloEterno", null, new Vector3 (6, 9.5f, 0), new Vector3 (1, 0.5f, 1)).tag = "ladrilloEterno";
		// The group sits at x 3, so its two children end up at x 3 and 4.
		GameObject grupo = Objeto ("grupoLadrillos", null, new Vector3 (3, 9.5f, 0));
		Caja ("destroyParent", grupo.transform, Vector3.zero, new Vector3 (1, 0.5f, 1)).tag = "ladrillo";
		Caja ("ladrillo", grupo.transform, new Vector3 (1, 0, 0), new Vector3 (1, 0.5f, 1)).tag = "ladrillo";
		// The bomb is a size-1 ball with speed 0. Turning gravity off and freezing y holds it at
		// height 9.5.
		GameObject bomba = Esfera ("bomba", 0f, 1);
		bomba.tag = "bomba";
		bomba.transform.position = new Vector3 (10, 9.5f, 0);
		bomba.GetComponent<movEsfera> ().MaxRadius = 0.8f;
		Rigidbody cuerpo = bomba.GetComponent<Rigidbody> ();
		cuerpo.useGravity = false; cuerpo.constraints = RigidbodyConstraints.FreezePositionY;
		// The 3-wide platform sits at (-2, 4.5) and moves through MoverHorizontal.
		GameObject plataforma = Caja ("plataforma", null, new Vector3 (-2, 4.5f, 0), new Vector3 (3, 0.4f, 1));
		plataforma.AddComponent<MoverHorizontal> ();
	}

	/// <summary>World 3: a cloud with its monkey that throws balls, and falling lanterns.</summary>
	static void Mundo3 (controlPartida partida, GameObject esfera) {
		// World 3 places its cloud in the scene; survival instead uses a Nube as a prefab.
		Nube (new Vector3 (10, 9.5f, 0));
		GameObject farolillo = Objeto ("farolillo", null, Vector3.zero, "farolillos");
		farolillo.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 0.6f, 0.6f);
		// The lantern reuses the level ball's explosion prefab as its Boom.
		Con<gestionarFarolillo> (farolillo, f => { f.Boom = esfera.GetComponent<movEsfera> ().explosion; f.sonidoBoom = Clip ("boom"); });
		// This replaces the empty array set in Construir, and lanterns come every 8 seconds at
		// speed 2.
		partida.Farolillos = new[] { Motor.Prefab (farolillo) };
		partida.SecsEntreFarolillos = 8;
		partida.SpeedFarolillo = 2f;
	}

	static GameObject Nube (Vector3 posicion) {
		GameObject nube = Caja ("nube", null, posicion, new Vector3 (3, 1, 1));
		// The cloud carries the balls' tag, a 3x1x1 box, and a Rigidbody with gravity off and y
		// frozen, so it keeps its height.
		nube.tag = "esfera";
		Rigidbody cuerpo = nube.AddComponent<Rigidbody> ();
		cuerpo.useGravity = false; cuerpo.constraints = RigidbodyConstraints.FreezePositionY;
		Objeto ("mono", nube.transform, new Vector3 (0, -0.5f, 0));
		// The thrown ball is a size-1 ball with speed 2, made into a prefab and listed as the only
		// object the cloud throws.
		GameObject lanzada = Motor.Prefab (Esfera ("esferaMono", 2f, 1));
		Con<enemigoNube> (nube, n => { n.objetosArrojar = new[] { lanzada }; n.sonidoMono = Clip ("mono"); n.hitMono = Clip ("golpeMono"); n.vida = 3; n.speed = 1.5f; n.SecsAtacar = 6; });
		return nube;
	}

	static GameObject Piston () {
		// Centred at y 16.5 and 10 tall, the piston spans 11.5..21.5, so it starts above the
		// ceiling's underside at 11. It pauses 4 seconds up and 1 second down.
		GameObject piston = Caja ("piston", null, new Vector3 (14, 16.5f, 0), new Vector3 (1, 10, 1));
		piston.tag = "piston";
		Con<controlPiston> (piston, p => { p.SegundosPausaArriba = 4; p.SegundosPausaAbajo = 1; p.MataPlayer = true; });
		return piston;
	}

	/// <summary>Survival: the randomizer with its prefabs and the hearts.</summary>
	static void Survival (Transform canvas, GameObject esfera) {
		// Survival uses the root name "Controles" (it is not a boss), so Find returns the root
		// that Construir created.
		RandomizadorSurvival r = Objeto ("RandomizadorSurvival", GameObject.Find ("Controles").transform, Vector3.zero).AddComponent<RandomizadorSurvival> ();
		// The appearance is a plain effect with no tag or collider; no other ball is called while it shows.
		r.EfectoAparicion = Motor.Prefab (Objeto ("aparicion", null, Vector3.zero));
		r.SonidoAparicion = Clip ("aparicion");
		r.DuracionAparicion = 1f;
		// The only ball is the level ball, which for survival has speed 1.7 and size 3.
		r.Esferas = new[] { esfera };
		r.Nubes = new[] { Motor.Prefab (Nube (Vector3.zero)) };
		// The roulette is a size-2 ball with speed 2 that also rotates 180 about z.
		GameObject ruleta = Esfera ("ruleta", 2f, 2);
		ruleta.AddComponent<rotacion> ().rotarZ = 180f;
		r.Ruletas = new[] { Motor.Prefab (ruleta) };
		r.Pistones = new[] { Motor.Prefab (Piston ()) };
		r.VidaOk = Sprite ("vidaOk");
		r.VidaKo = Sprite ("vidaKo");
		r.Vidas = UI ("Vidas", canvas);
		// The hearts h1..h10 repeat the names the menu uses for CorazonesSurvival.
		for (int i = 1; i <= 10; i++) { Imagen ("h" + i, r.Vidas.transform); }
	}
}
