using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class controlPartida : MonoBehaviour
{
    public Text txtPuntos, txtTiempo, txtNivelActual, mensaje, txtPuntosFin;
    public GameObject panelPause, panelMuerte, panelCompletado, escudo, panelAyuda;
    public Image atqCadena, atqCono, atqMisiles, atqTaladro;
    public Button BotonNormal, BotonEspecial;
    public Text atqTexto;
    public GameObject EspecialCadena, EspecialTaladro, EspecialCono, EspecialMisiles;
    public AudioClip SonidoCadena, SonidoCono, SonidoMisil, SonidoEspiral;
    public GameObject panelBoss;
    public Image LifeBar;
    public GameObject[] EsferasBoss;
    public GameObject SpawnEsferas;
    public Image musicaOn, musicaOff, sonidoOn, sonidoOff;
    public AudioClip SonidoGanar, SonidoPerder, SonidoPausa, SonidoBoss, DamageRecibido;
    public GameObject[] Farolillos;
    public int SecsEntreFarolillos;
    public float SpeedFarolillo;
    public int tiempoDisponible = 90, SecEntreEsferas = 15, CantidadVidaBoss = 35, TiempoPartida, vidasDisponibles;
    public float FarolilloLeft = -2f, FarolilloRight = 12f, SueloDestruirEsfera = -0.5f;
    public Color MensajeColor = new Color(.8f, .8f, .0f, 1);
    public float MensajeDuracion = 1.5f, MensajeCrecimiento = 1f;
    public float FxInicioPartida, CD, blinkDuration = 0.25f;
    public int blinkTimes = 8;
    private float alpha;
    private bool LevelCompleted, msgUp = true;
    private int restante, puntos;
    private GameObject jugador;
    private int esferaLiberada = 0;
    private float lastPause, lastFarolillo, AuxRecuento;
    private bool Blinkando;
    private bool blinkChange;
    private int blinkCount, multiplicador;
    public int SecsMultiplicador = 60;
    private int puntosPartida, puntosTiempo,puntosBonus;
    private int puntosCompletar;
    public Text lblMultiplicador;
    public GameObject btnAyuda;
    private GameObject PlayerObj;

    void Start()
    {
        InicializarDatos();
        RenombrarLabels();
        OcultarImagenesSonido();
        if (!EsSurvival()) CargarBackground();
        lastPause = Time.unscaledTime;
        FxInicioPartida = Time.time;
        lastFarolillo = Time.time;
        // Survival lives come from PlayerPrefs "SURVLIVES" and are only decremented here, in
        // JugadorDañado.
        TiempoPartida = 0; vidasDisponibles = PlayerPrefs.GetInt("SURVLIVES");
        //si estamos en modo Survival, aplicamos color a los corazones y ocultamos multiplicador
        if (EsSurvival()) GameObject.Find("Controles/RandomizadorSurvival").GetComponent<RandomizadorSurvival>().ColorearCorazones();
        else if (lblMultiplicador!=null) lblMultiplicador.enabled = false;
        //Revisamos si los sonidos estan desactivados
        if (PlayerPrefs.GetInt("MUSIC") == 0) SilenciarMusica(true);
        //si estamos con un boss, pausamos hasta comezar
        if (EsNivelBoss()) Time.timeScale = 0;

        if (GameObject.FindGameObjectWithTag("ref1") && GameObject.FindGameObjectWithTag("ref2"))
        {
            // Repeats every 0.005 s, so in practice once per frame, moving the camera back until
            // both reference renderers are visible, then cancels itself.
            InvokeRepeating("AjustarCamara", 0.2f, 0.005f);
        }

        if (GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
        }

    }

    private void InicializarDatos()
    {
        // The 20% extension applies before CD is set from it; e.g. 90 becomes 108 seconds of
        // countdown.
        tiempoDisponible = (int)(tiempoDisponible * 1.2f); //incremento en un 20% el tiempo entre fases
        PlayerPrefs.SetInt("BLOQUEO_TEMPORAL", 0);
        PlayerPrefs.SetString("ATAQUE_ESPECIAL", string.Empty);
        jugador = GameObject.FindGameObjectWithTag("Player");
        Time.timeScale = 1;
        PlayerPrefs.SetInt("STATE", 1);
        // CD is an absolute Time.time deadline; RecargarTiempoPuntos derives the remaining seconds
        // from it, so it must be set after tiempoDisponible is scaled.
        CD = Time.time + tiempoDisponible;
        PlayerPrefs.SetInt("L0_POINTS", 0); //Variable temporal de cada nivel, reseteamos al comenzar
        PlayerPrefs.SetInt("SHIELD_ON", 0); PlayerPrefs.SetInt("ShieldSecs", 0); PlayerPrefs.SetInt("SHIELDS_ACUM", 0); //Variable temporal de cada nivel, reseteamos al comenzar

        //Mostramos siempre el Banner inferior si no estamos en modo Ad-Free
        if (PlayerPrefs.GetInt("BLOCK_ADS") != 1 && PlayerPrefs.GetInt("ADMOB_BANNER") > 0) {//Solo muestro el banner si no es admob y estan activados los banners (son nulos)
            // Random.Range with ints excludes the upper bound, so the roll is 0..98; a value of
            // 100 is checked first so it always shows the banner.
            if (PlayerPrefs.GetInt("ADMOB_BANNER") == 100 || UnityEngine.Random.Range(0, 99) <= PlayerPrefs.GetInt("ADMOB_BANNER"))//probabilidad para publicar banner
                Camera.main.GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();
        }
    }
    private void Update()
    {
        // The player may be spawned after this controller starts, so the references are resolved
        // lazily every frame until found.
        if (jugador == null)
        {//Como la escena se crea antes que el player, en este caso cuando haya creado al jugador lo encasillo en el evento de control
            if (GameObject.FindGameObjectWithTag("Player")) jugador = GameObject.FindGameObjectWithTag("Player").gameObject;
        }

        if (escudo==null)
        {
            if (GameObject.FindGameObjectWithTag("Player")) escudo = GameObject.FindGameObjectWithTag("Player").transform.Find("Escudo").gameObject;
        }

        // Escape is read here while paused because FixedUpdate does not run at timeScale 0;
        // FixedUpdate handles the unpaused case.
        if (Time.timeScale <= 0 && Input.GetKey(KeyCode.Escape))
        {//Si estoy en pausa puedo despausar con el boton escape
            Pausar();
        }

        if (PlayerObj == null)
        {
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                PlayerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
            }
        }
    }

    public bool IsVisibleFrom(Renderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }

    void AjustarCamara()
    {
        Transform cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;

        if (GameObject.FindGameObjectWithTag("ref1") && GameObject.FindGameObjectWithTag("ref2"))
        {
            Renderer referencia1 = GameObject.FindGameObjectWithTag("ref1").GetComponent<Renderer>();
            Renderer referencia2 = GameObject.FindGameObjectWithTag("ref2").GetComponent<Renderer>();
            // Both reference renderers must be inside the camera frustum; each call steps the
            // camera 0.02 units further along negative Z.
            if (!IsVisibleFrom(referencia1, cameraTransform.gameObject.GetComponent<Camera>()) || !IsVisibleFrom(referencia2, cameraTransform.gameObject.GetComponent<Camera>()))
            {

                cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, cameraTransform.position.z - .02f);
            }
            else
            {
                CancelInvoke("AjustarCamara");
            }
        }
    }

    void FixedUpdate()
    {
        //multiplicador tiempo de juego
        int mtip = Mathf.FloorToInt(TiempoPartida / SecsMultiplicador);
        if (mtip != multiplicador)
        {//Si cambio el multiplicador bonifico adicional 10% en el bonus por tiempo
            multiplicador = mtip;
            if (lblMultiplicador != null) lblMultiplicador.text = "Bonus: +" + (multiplicador * 10) + "%";
            IniciarMensaje("Bonus +10% points!"); //Mostramos un mensaje promocional
        }

        // TiempoPartida is whole seconds, so this runs on every fixed step during even seconds,
        // not once per two seconds.
        if (TiempoPartida % 2 == 0)
        {
            CompruebaEliminacionEsferas();//Si una esfera cae al vacío debo destruirla
            if (SecsEntreFarolillos > 0)
            {
                if (Farolillos.Length > 0) LanzarFarolillos(); //Lanzamos las burbujas flotantes
            }
        }

        // Sphere cleanup and lanterns keep running after completion; timer, pause key and boss
        // logic stop.
        if (LevelCompleted) return;

        if (Time.timeScale > 0 && Input.GetKey(KeyCode.Escape))
        {
            Pausar();
        }
        RecargarTiempoPuntos(); //Actualizamos marcadores de tiempo y puntos

        //las condiciones de fin de nivel son diferentes para nivel normal, boss y survival
        if (!EsNivelBoss() && !EsSurvival()) coloreaTiempo(restante);
        // Only normal levels lose on time; boss levels end in FuncionBoss and survival ends when
        // lives run out.
        if (restante <= 0 && !EsNivelBoss() && !EsSurvival())
        {
            GameOver();
        }
        if (mensaje.gameObject.activeSelf) TransicionMensaje();
        if (EsNivelBoss()) FuncionBoss();
    }

    public void CompruebaEliminacionEsferas()
    {
        GameObject[] esferas = GameObject.FindGameObjectsWithTag("esfera");
        foreach (GameObject tmpEsfera in esferas)
        {
            // Objects whose name contains "nube" are exempt from destruction below the floor.
            if (tmpEsfera.transform.position.y < SueloDestruirEsfera && !tmpEsfera.gameObject.name.Contains("nube"))
            {//Si la esfera en su posición en Y esta por debajo del suelo, la destruimos siempre que no sea nube (en el mundo21 no destruir nube)
                Destroy(tmpEsfera);
            }
        }
    }

    public void RecargarTiempoPuntos()
    {
        // Floor of seconds left until the deadline CD; goes negative once it passes, which
        // triggers GameOver on normal levels.
        restante = Mathf.FloorToInt(CD - Time.time);
        // Elapsed seconds since FxInicioPartida; boss logic resets that start point, so this can
        // restart from zero.
        TiempoPartida = Mathf.FloorToInt(Time.time - FxInicioPartida);
        puntos = PlayerPrefs.GetInt("L0_POINTS");
        if (!EsNivelBoss() && !EsSurvival()) txtTiempo.text = restante.ToString();
        if (EsSurvival()) txtTiempo.text = TiempoPartida.ToString(); //En survival el tiempo sube, no baja
        txtPuntos.text = puntos.ToString();
    }

    public void coloreaTiempo(int restante)
    {
        if (restante <= 10)
        {//faltan 10 segundos, coloreo en rojo parpadeante sobre amarillo
            // Checked against the active message so "Hurry up!" is not restarted each step of the
            // tenth second.
            if (restante == 10 && !mensaje.gameObject.activeSelf) IniciarMensaje("Hurry up!"); //Nos aseguramos que el mensaje se lanza una unica vez  
            // Odd and even seconds alternate the two colours, giving the blinking effect.
            if (restante % 2 != 0)
                txtTiempo.color = new Color(255f, 155f, 0f);
            else
                txtTiempo.color = new Color(255f, 0f, 0f);
        }
    }

    public void Pausar()
    {
        // Pause is refused once a win or loss panel is showing.
        if (panelMuerte.activeSelf || panelCompletado.activeSelf) return;//no pausamos si ya se acabó el nivel (solo al ganar o perder)

        //No pausamos en boss haya terminado, solo si seguimos luchando
        if (SceneManager.GetActiveScene().name.ToString().Contains("18") && panelBoss.gameObject.activeSelf) return;

        //Si tengo la ayuda activa la cerramos y continuo en juego
        if (panelAyuda != null && panelAyuda.activeSelf) VerPanelAyuda();
        
        //Anti-doble click
        if (Time.unscaledTime - lastPause < 0.2f) return;

            lastPause = Time.unscaledTime;
            //La animación de sonido le debe llega al jugador antes de la pausa
            if (PlayerPrefs.GetInt("SOUND") == 1) AudioSource.PlayClipAtPoint(SonidoPausa, GameObject.FindGameObjectWithTag("MainCamera").transform.position);

            if (!panelPause.activeSelf)
            {
                Time.timeScale = 0;
                panelPause.SetActive(true);
                CambiarImagenesSonido();
            }
            else
            {
                Time.timeScale = 1;
                panelPause.SetActive(false);
                OcultarImagenesSonido();
            }
    }

    private void OcultarImagenesSonido()
    {
        sonidoOff.gameObject.SetActive(false);
        sonidoOn.gameObject.SetActive(false);
        musicaOff.gameObject.SetActive(false);
        musicaOn.gameObject.SetActive(false);
    }

    private void CambiarImagenesSonido()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            sonidoOff.gameObject.SetActive(true);
            sonidoOn.gameObject.SetActive(false);
        }
        else
        {
            sonidoOff.gameObject.SetActive(false);
            sonidoOn.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            musicaOff.gameObject.SetActive(true);
            musicaOn.gameObject.SetActive(false);
        }
        else
        {
            musicaOff.gameObject.SetActive(false);
            musicaOn.gameObject.SetActive(true);
        }
    }

    public void ChangeSound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            PlayerPrefs.SetInt("SOUND", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SOUND", 0);
        }

        CambiarImagenesSonido();
    }

    public void ChangeMusic()
    {
        if (PlayerPrefs.GetInt("MUSIC") == 0)
        {
            PlayerPrefs.SetInt("MUSIC", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MUSIC", 0);
        }

        if (PlayerPrefs.GetInt("MUSIC") == 0) SilenciarMusica(true);
        // Music mute always follows the stored MUSIC flag after toggling.
        if (PlayerPrefs.GetInt("MUSIC") == 1) SilenciarMusica(false);

        CambiarImagenesSonido();
    }

    public void RejugarNivel()
    {
        Time.timeScale = 1;
        QuitarBannerAdmob();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GoMenu()
    {
        Time.timeScale = 1;
        QuitarBannerAdmob();
        SceneManager.LoadScene("menu");
    }

    public void CompletarPartida()
    {
        RecargarTiempoPuntos();
        LevelCompleted = true;
        PararAnimaciones();
        puntosBonus = 0;
        if (EsSurvival())
        {
            // Survival bonus is 10% per multiplier step; e.g. multiplier 3 on 500 points gives 150
            // bonus points.
            float bonus = (float)multiplicador / 10;
            panelCompletado.transform.Find("lbl1").gameObject.GetComponent<Text>().text=PlayerPrefs.GetInt("L0_POINTS") + " points +" + (multiplicador * 10) + "% bonus...";
            puntosBonus = Mathf.FloorToInt(PlayerPrefs.GetInt("L0_POINTS") * bonus);
        }

        puntosPartida = PlayerPrefs.GetInt("L0_POINTS");
        // Time bonus is the displayed time divided by four, truncated; e.g. 45 gives 11 points.
        // The label must hold a plain number.
        puntosTiempo = (int)(Convert.ToSingle(txtTiempo.text) / 4);
        // The stored level total includes the time bonus, while the on-screen total starts from
        // game plus bonus points and Recuento adds time to it.
        PlayerPrefs.SetInt("L0_POINTS", puntosPartida + puntosTiempo + puntosBonus);
        ObtencionPremios(PlayerPrefs.GetInt("L0_POINTS")); //comprobamos si se ganan monedas o logros
        // The per-scene best score, keyed by scene name plus "_POINTS", is only raised, never
        // lowered.
        int lastPoints = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "_POINTS");
        if (PlayerPrefs.GetInt("L0_POINTS") > lastPoints)
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "_POINTS", PlayerPrefs.GetInt("L0_POINTS"));

        GameObject[] esferas = GameObject.FindGameObjectsWithTag("esfera");
        foreach (GameObject tmpEsfera in esferas)
        {
            Destroy(tmpEsfera.gameObject);
        }
        GameObject[] farolillos = GameObject.FindGameObjectsWithTag("farolillos");
        foreach (GameObject tmpFarolillo in farolillos)
        {
            Destroy(tmpFarolillo.gameObject);
        }
        if (!EsNivelBoss()) txtPuntosFin.text = "+" + (puntosPartida + puntosBonus) + " points!";
        txtPuntos.text = (puntosPartida + puntosBonus).ToString();
        // STATE 2 marks a won level; MostrarAnuncio uses STATE to decide whether an ad may run.
        PlayerPrefs.SetInt("STATE", 2); //Estado ganado para la pausa y no se muestren publicidad
        AuxRecuento = 0;
        puntosCompletar = puntosPartida + puntosBonus;
        // Starts after 1 s and ticks every 0.02 s, counting the time label down to zero.
        InvokeRepeating("Recuento", 1, 0.02f);
        panelCompletado.SetActive(true);
        if (PlayerPrefs.GetInt("SOUND") == 1)
            AudioSource.PlayClipAtPoint(SonidoGanar, GameObject.FindGameObjectWithTag("MainCamera").transform.position, 0.3f);

        //Mostramos ADs segun configuración de juego
        int ad_p = PlayerPrefs.GetInt("AD_PROB");
        // Survival always passes the dice roll, since Dados(100) is true for every roll.
        if (EsSurvival()) ad_p = 100; //en el modo survival es 100% mostrar el anuncio
        if (Dados(ad_p)) MostrarAnuncio();
    }

    private void ObtencionPremios(int puntosFinales)
    {
        // All final points, including bonuses, are added to the spendable credit.
        PlayerPrefs.SetInt("CREDITO", PlayerPrefs.GetInt("CREDITO") + puntosFinales);
        //Comprobamos si hemos completado un nivel boss para obtener logro
        if (PlayerPrefs.GetString("LEVEL_SELECTED").ToString() == "18")
        {
            if (PlayerPrefs.GetInt("WORLD_SELECTED").ToString() == "1")
            {
                PlayerPrefs.SetInt("Golden chain", 1);
                PlayerPrefs.SetString("BOSS1_STATUS", "DEAD");
            }
            if (PlayerPrefs.GetInt("WORLD_SELECTED").ToString() == "2")
            {
                PlayerPrefs.SetInt("Dual chain", 1);
                PlayerPrefs.SetString("BOSS2_STATUS", "DEAD");
            }
            if (PlayerPrefs.GetInt("WORLD_SELECTED").ToString() == "3")
            {
                PlayerPrefs.SetInt("Shotgun", 1);
                PlayerPrefs.SetString("BOSS3_STATUS", "DEAD");
            }
            if (PlayerPrefs.GetInt("WORLD_SELECTED").ToString() == "4")
            {
                PlayerPrefs.SetInt("Boomerang", 1);
                PlayerPrefs.SetString("BOSS4_STATUS", "DEAD");
            }
            if (PlayerPrefs.GetInt("WORLD_SELECTED").ToString() == "5")
            {
                PlayerPrefs.SetInt("Laser", 1);
                PlayerPrefs.SetString("BOSS5_STATUS", "DEAD");
            }
        }

    }

    public void Recuento()
    {
        int tmp = puntosCompletar;
        // The time label is used as the counter, so it must be a plain integer when this runs.
        int tmpTiempo = int.Parse(txtTiempo.text);
        if (tmpTiempo > 0)
        {
            GameObject[] esferas = GameObject.FindGameObjectsWithTag("esfera");
            foreach (GameObject tmpEsfera in esferas)
            {
                Destroy(tmpEsfera.gameObject);
            }
            tmpTiempo--;
            txtTiempo.text = tmpTiempo.ToString();
            // Each tick adds a quarter point, accumulated in AuxRecuento; four ticks add one
            // point, matching the divide-by-four time bonus.
            AuxRecuento += 0.25f;
            tmp += (int)AuxRecuento;
            if (!EsNivelBoss()) txtPuntosFin.text = "+" + tmp.ToString() + " points!";
            txtPuntos.text = tmp.ToString();
        }
        else
        {
            CancelInvoke("Recuento");
        }
    }

    public void NextLevel()
    {
        PlayerPrefs.SetInt("LEVEL_EASY", 0);
        QuitarBannerAdmob();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); //carga la siguiente escena
    }

    public void JugadorDañado()
    {
        if (EsSurvival())
        {
            // While blinking the player takes no damage, which gives the invulnerability window.
            if (Blinkando) return;
            vidasDisponibles--;
            if (PlayerPrefs.GetInt("SOUND") == 1)
                AudioSource.PlayClipAtPoint(DamageRecibido, GameObject.FindGameObjectWithTag("MainCamera").transform.position,0.5f); //Sonido del jugador dañado
            GameObject.Find("Controles/RandomizadorSurvival").GetComponent<RandomizadorSurvival>().ColorearCorazones();
            if (vidasDisponibles > 0)
            {
                Blinkando = true;
                blinkCount = 0;
                InvokeRepeating("Blink", 0, blinkDuration);
            }
            // In survival losing the last life completes the level with points, rather than
            // showing the death panel.
            if (vidasDisponibles < 1) CompletarPartida();
            return;
        }
        GameOver();
    }

    private void GameOver()
    {
        PlayerPrefs.SetInt("STATE", 0);
        PararAnimaciones();
        Time.timeScale = 0;
        panelMuerte.SetActive(true);
        if (PlayerPrefs.GetInt("SOUND") == 1)
            AudioSource.PlayClipAtPoint(SonidoPerder, GameObject.FindGameObjectWithTag("MainCamera").transform.position,0.5f);
        int ad_p = PlayerPrefs.GetInt("AD_PROB");
        if (EsSurvival()) ad_p = 100; //en el modo survival es 100% mostrar el anuncio
        if (Dados(ad_p)) MostrarAnuncio();
    }

    //El player ha sido dañado y se muestra un "parpadeo" de forma que no es dañable en los siguientes segundos
    private void Blink()
    {//necesitamos hacer tanto los Renderer como los SkinnedMeshRenderer invisibles
        blinkCount++;
        for (var i = 0; i < PlayerObj.transform.childCount; i++)
        {
            if (PlayerObj.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>())
            {
                PlayerObj.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>().enabled = blinkChange;
            }
            if (PlayerObj.transform.GetChild(i).GetComponent<Renderer>())
            {
                PlayerObj.transform.GetChild(i).GetComponent<Renderer>().enabled = blinkChange;
            }
        }


        if (blinkChange) blinkChange = false;
        else blinkChange = true;
        // Forces the last visible toggle so the player ends the blink sequence rendered.
        if (blinkCount == (blinkTimes - 1) && !blinkChange) blinkChange = true;
        // With blinkTimes 8 and blinkDuration 0.25 the window lasts about 2 seconds.
        if (blinkCount >= blinkTimes)
        {//CancelInvoke Blink
            Blinkando = false;
            CancelInvoke("Blink");
        }
    }

    public void IniciarMensaje(string TextoMensaje)
    {
        mensaje.gameObject.SetActive(true);
        mensaje.text = TextoMensaje;
    }

    public void TransicionMensaje()
    {
        if (msgUp)
        {
            // Alpha rises to 1 over MensajeDuracion seconds, then falls until 0.05, where the
            // message hides and its scale resets.
            alpha += Time.deltaTime / MensajeDuracion;
            if (alpha >= 1.0)
            {
                msgUp = false;
            }
        }
        else
        {
            alpha -= Time.deltaTime / MensajeDuracion;
            if (alpha <= 0.05)
            {
                alpha = 0;
                msgUp = true;
                mensaje.gameObject.SetActive(false);
                mensaje.rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }
        // Scale is multiplied every step, so any MensajeCrecimiento other than 1 compounds; the
        // default 1 keeps size.
        mensaje.rectTransform.localScale = new Vector3(mensaje.rectTransform.localScale.x * MensajeCrecimiento, mensaje.rectTransform.localScale.y * MensajeCrecimiento, mensaje.rectTransform.localScale.z * MensajeCrecimiento);
        mensaje.GetComponent<Text>().color = new Color(MensajeColor.r, MensajeColor.g, MensajeColor.b, alpha);
    }

    public void normalizeTime(float inSeconds)
    {
        Invoke("NTime", inSeconds);
    }

    void NTime()
    {
        Time.timeScale = 1;
    }

    public void ActivarEscudo()
    {
        escudo.SetActive(true);
        PlayerPrefs.SetInt("SHIELD_ON", 1);
        // Ticks every second, counting "ShieldSecs" down; the shield stays off unless something
        // else sets ShieldSecs above one.
        InvokeRepeating("ApagarEscudo", 0, 1);
    }

    private void ApagarEscudo()
    {//El escudo del jugador tiene un temporizador que al finalizar lo desactiva
        PlayerPrefs.SetInt("ShieldSecs", PlayerPrefs.GetInt("ShieldSecs") - 1);
        if (PlayerPrefs.GetInt("ShieldSecs") <= 0)
        {
            PlayerPrefs.SetInt("SHIELD_ON", 0);
            escudo.SetActive(false);
            CancelInvoke("ApagarEscudo");
            PlayerPrefs.SetInt("SHIELDS_ACUM", 0);
        }
    }

    public void AtaquesEspeciales()
    {//Los ataques especiales son 4 y se aleatorizan en cada nivel

        //Desactivamos todos los posibles ataques
        atqTaladro.gameObject.SetActive(false);
        atqMisiles.gameObject.SetActive(false);
        atqCono.gameObject.SetActive(false);
        atqCadena.gameObject.SetActive(false);

        //seleccionamos un ataque para el nivel
        int ra = UnityEngine.Random.Range(0, 4);
        if (ra == 0)
        {
            atqCadena.gameObject.SetActive(true);
            PlayerPrefs.SetString("ATAQUE_ESPECIAL","CADENAS");
            // The label holds the remaining uses and is parsed back as an integer when the attack
            // fires.
            atqTexto.text = "6";
        }
        if (ra == 1)  {
            atqCono.gameObject.SetActive(true);
            PlayerPrefs.SetString("ATAQUE_ESPECIAL", "CONO");
            atqTexto.text = "3";
        }
        if (ra == 2)
        {
            atqMisiles.gameObject.SetActive(true);
            PlayerPrefs.SetString("ATAQUE_ESPECIAL", "MISILES");
            atqTexto.text = "5";
        }
        if (ra == 3)
        {
            atqTaladro.gameObject.SetActive(true);
            PlayerPrefs.SetString("ATAQUE_ESPECIAL", "TALADRO");
            atqTexto.text = "1";
        }
        atqTexto.gameObject.SetActive(true);
        BotonEspecial.gameObject.SetActive(true);
    }

    public void EjecutarAtaqueEspecial()
    {//Cuando el jugador pulsa el botón de ataque especial del panel HUD se ejecuta este método
        if (int.Parse(PlayerPrefs.GetInt("BLOQUEO_TEMPORAL").ToString()) == 0)
        {
            int Restante = int.Parse(atqTexto.text);
            Restante--;
            // The lock stays for 0.5 s, preventing overlapping attacks from repeated taps.
            PlayerPrefs.SetInt("BLOQUEO_TEMPORAL", 1); //Bloqueamos la posibilidad de jugar varios ataques al mismo tiempo
            Invoke("desbloqueoTemporal", 0.5f); //Controlamos no haber demasiados clicks con el ataque desbloqueado
            atqTexto.text = Restante.ToString();
            if (PlayerPrefs.GetString("ATAQUE_ESPECIAL") == "CADENAS")
            {
                GameObject Prefabatq = (GameObject)Instantiate(EspecialCadena, transform.position, transform.rotation);
                Prefabatq.transform.position = new Vector3(jugador.transform.position.x - 17.52f, -1.36f, 0f);
                if (PlayerPrefs.GetInt("SOUND") == 1)
                    AudioSource.PlayClipAtPoint(SonidoCadena, GameObject.FindGameObjectWithTag("MainCamera").transform.position);        
            }
            else if (PlayerPrefs.GetString("ATAQUE_ESPECIAL") == "TALADRO") {
                GameObject Prefabatq = (GameObject)Instantiate(EspecialTaladro, jugador.transform.position, jugador.transform.rotation);
                StartCoroutine(EliminaElemento(Prefabatq, 4f));
                if (PlayerPrefs.GetInt("SOUND") == 1)
                    AudioSource.PlayClipAtPoint(SonidoEspiral, GameObject.FindGameObjectWithTag("MainCamera").transform.position);               
            }
            else if (PlayerPrefs.GetString("ATAQUE_ESPECIAL") == "CONO") {
                GameObject Prefabatq = (GameObject)Instantiate(EspecialCono, jugador.transform.position, jugador.transform.rotation);
                Prefabatq.transform.position = new Vector3(Prefabatq.transform.localPosition.x, Prefabatq.transform.localPosition.y + 2.1f, 0f);
                StartCoroutine(EliminaElemento(Prefabatq, 1f));
                if (PlayerPrefs.GetInt("SOUND") == 1)
                    AudioSource.PlayClipAtPoint(SonidoCono, GameObject.FindGameObjectWithTag("MainCamera").transform.position,0.75f);                
            }
            else if (PlayerPrefs.GetString("ATAQUE_ESPECIAL") == "MISILES") {
                GameObject Prefabatq = (GameObject)Instantiate(EspecialMisiles, jugador.transform.position, jugador.transform.rotation);
                Prefabatq.transform.position = new Vector3(Prefabatq.transform.localPosition.x, Prefabatq.transform.localPosition.y + 2.2f, 0f); ;
                if (PlayerPrefs.GetInt("SOUND") == 1)
                    AudioSource.PlayClipAtPoint(SonidoMisil, GameObject.FindGameObjectWithTag("MainCamera").transform.position);               
            }
            // After the last use the attack is cleared so the button cannot fire again.
            if (Restante <= 0)
            {
                PlayerPrefs.SetString("ATAQUE_ESPECIAL", string.Empty);
                atqTaladro.gameObject.SetActive(false);
                atqMisiles.gameObject.SetActive(false);
                atqCono.gameObject.SetActive(false);
                atqCadena.gameObject.SetActive(false);
                atqTexto.gameObject.SetActive(false);
                BotonEspecial.gameObject.SetActive(false);
            }
        }
    }

    //En los ataques generados a partir del jugador, los destruimos con el tiempo
    IEnumerator EliminaElemento(GameObject objeto,float delayTime) {
        yield return new WaitForSeconds(delayTime);
        Destroy(objeto);
    }

    private void desbloqueoTemporal() {
        PlayerPrefs.SetInt("BLOQUEO_TEMPORAL", 0);
    }

    public void ComenzarBoss()
    {
        Time.timeScale = 1;
        panelBoss.SetActive(false);
        FxInicioPartida = Time.time; //Reajustamos el reloj inicial del boss antes de empezar cuando ya lo ha visto todo el mundo
    }

    public void RestarVidaBoss()
    {//A cada acierto del boss le restamos un trozo de barra de vida
        // Each hit removes 1/CantidadVidaBoss of the bar; with 35 that is about 0.0286 per hit.
        float unidadResta = 1f / CantidadVidaBoss;
        float RestaValor = LifeBar.fillAmount;
        RestaValor -= (unidadResta);
        LifeBar.fillAmount = RestaValor;
    }

    private void FuncionBoss()
    {//Lanza las esferas del boss, una tras otra, cada "SecEntreEsferas" segundos
        // A sphere is released when the interval elapses or when none remain, one array entry at a
        // time in order.
        if (TiempoPartida == SecEntreEsferas || GameObject.FindGameObjectsWithTag("esfera").Length <= 0)
        {
            if (esferaLiberada < EsferasBoss.Length)
            {
                // Resetting the start time restarts TiempoPartida so the next interval counts from
                // this release.
                FxInicioPartida = Time.time; //Reinicio el contador temporal para que regenere las esferas
                Instantiate(EsferasBoss[esferaLiberada], SpawnEsferas.transform.position, SpawnEsferas.transform.rotation);
                if (PlayerPrefs.GetInt("SOUND") == 1)
                    AudioSource.PlayClipAtPoint(SonidoBoss, GameObject.FindGameObjectWithTag("MainCamera").transform.position);              
                esferaLiberada++;
            }
        }
        // The boss level is won only after every sphere was released and none remain in the scene.
        if (esferaLiberada >= EsferasBoss.Length && GameObject.FindGameObjectsWithTag("esfera").Length <= 0) CompletarPartida();
    }

    public bool EsNivelBoss()
    {
        // Any scene name containing "18" counts as a boss level.
        if (SceneManager.GetActiveScene().name.ToString().Contains("18")) return true;
        return false;
    }

    public void SilenciarMusica(bool silenciar) {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = silenciar;
    }

    private void RenombrarLabels() {
    try{
        string txt = "Survival";
        if (!EsSurvival()) { //En modo survival no hay numeración de niveles
            // Scene names like "W2L5" become world 2, level 5; a name without "L" leaves one part,
            // so indexing [1] throws.
            string[] partesNombre = SceneManager.GetActiveScene().name.ToString().Replace("W", string.Empty).Split('L');
            txt = "World " + partesNombre[0] + " - Level " + partesNombre[1];
        }
        else {
            if (btnAyuda != null) btnAyuda.SetActive(false); //No hay botón de ad en este modo
        }
        panelPause.transform.Find("cabecera/titulo1").GetComponent<Text>().text = txt;
        panelMuerte.transform.Find("cabecera/titulo2").GetComponent<Text>().text = txt;
        panelCompletado.transform.Find("cabecera/titulo3").GetComponent<Text>().text = txt;
        if (panelAyuda != null) panelAyuda.transform.Find("cabecera/titulo4").GetComponent<Text>().text = txt;
        }
        catch(IOException){}
    }

    public bool EsSurvival() {
        if (SceneManager.GetActiveScene().name.ToString().ToLower() == "survival") return true;
        return false;
    }

    private void LanzarFarolillos() {
        if (Time.time - lastFarolillo > SecsEntreFarolillos)
        {
            lastFarolillo = Time.time;
            Vector3 pos = new Vector3(UnityEngine.Random.Range(FarolilloLeft, FarolilloRight), 12.5f, 0);
            GameObject farolillo = (GameObject)Instantiate(Farolillos[UnityEngine.Random.Range(0, Farolillos.Length)], pos, Quaternion.identity);
            gestionarFarolillo f = farolillo.GetComponent<gestionarFarolillo>();
            f.VelocidadCaida = SpeedFarolillo;
        }
    }

    //Obtiene una probabilidad en base a un número, si el número generado aleatorio es inferior, obtiene verdadero (frecuencias)
    private bool Dados(int probabilidades)
    {
        // Range(0, 99) yields 0..98, so a probability of 0 never succeeds and 99 or more always does.
        int ValorDados = UnityEngine.Random.Range(0, 99);
        if (ValorDados < probabilidades) return true;
        return false;
    }

    //Muestra un Ad de Intertitial de Unity, pero antes de eso comprueba si se ha activado Admob y puede mostrar ads
    public void MostrarAnuncio() {//PlayerPrefs.GetInt("ADMOB_INTER") entre 0-100 donde 0 no ads y 100 freq ads
        // The timestamp packs day, hour, minute and second as digits, so differences are not true
        // seconds and can jump across hours or month ends.
        int timeNow = int.Parse(System.DateTime.Now.ToString("ddHHmmss"));
        int TimeLastAd = PlayerPrefs.GetInt("LAST_AD");
        if (PlayerPrefs.GetInt("AD_TIMER") == 0) return; //tiempo mínimo no introducido en parámetros (admob)
        if (PlayerPrefs.GetInt("BLOCK_ADS") == 1) return; //No se muestran ads porque están bloqueados (in-app purchase)
        // A negative difference, as after a day or month rollover, does not block the ad.
        if (timeNow - TimeLastAd < PlayerPrefs.GetInt("AD_TIMER") && timeNow - TimeLastAd>0) return; //no han pasado el tiempo mímimo de entre ads
        // While the game runs with STATE 1 no interstitial is shown; ended or paused games may
        // show one.
        if (Time.timeScale > 0.1f && PlayerPrefs.GetInt("STATE")==1) return; //comprobar que no estamos en pausa, excepto si no se ha terminado (perdido en survival o ganado en tutorial) mostramos publicidad
        int prob_interstitial = PlayerPrefs.GetInt("ADMOB_INTER");//o se ha perdido la partida o se ha ganado
        if (prob_interstitial == 0) StartCoroutine(ShowAdWhenReady()); //muestra sólo unity ads
        else if (UnityEngine.Random.Range(0, 99) <= prob_interstitial)//probabilidad de si se muestran admob o no
            Camera.main.GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
        else
            StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator StartAd(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(ShowAdWhenReady());
    }

    //Muestra un ad de Unity (se espera a que cargue el ad y actualiza timeLastAd)
    IEnumerator ShowAdWhenReady() {
        // Polls every 0.25 s until ads are initialised and a video is ready, then records the time
        // of showing.
        while (!Advertisement.isInitialized || !Advertisement.IsReady())
            yield return new WaitForSeconds(0.25f);
        PlayerPrefs.SetInt("LAST_AD", int.Parse(System.DateTime.Now.ToString("ddHHmmss")));
        Advertisement.Show("video");
    }

    public void ShowDefaultAd() {
        PlayerPrefs.SetFloat("LAST_AD", Time.unscaledTime);
        if (!Advertisement.IsReady()) {
        Debug.Log("Ads not ready for default placement");
        return;
        }
        Advertisement.Show("video");
    }

    //Muestra un Rewarded Video (Se muestra al mostrar panelAyuda)
    IEnumerator ShowRewardedAdWhenReady()
    {
        while (!Advertisement.isInitialized || !Advertisement.IsReady("rewardedVideo")) yield return new WaitForSeconds(0.25f);
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    //Procesamos el resultado de la visualización del ad (en rewardedVideo es diferente a intertitial)
    private void HandleShowResult(ShowResult result)
    {
        panelAyuda.transform.FindChild("videoResult").gameObject.SetActive(true);
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished rewarded video records the ad time and sets LEVEL_EASY, which
                // the next replay reads; NextLevel clears it.
                PlayerPrefs.SetInt("LAST_AD", int.Parse(System.DateTime.Now.ToString("ddHHmmss")));
                PlayerPrefs.SetInt("LEVEL_EASY", 1);
                panelAyuda.transform.FindChild("videoResult").gameObject.transform.FindChild("desc").GetComponent<Text>().text =
                    "Video watched: the level will be easier";
                break;
            case ShowResult.Skipped:
                panelAyuda.transform.FindChild("videoResult").gameObject.transform.FindChild("desc").GetComponent<Text>().text =
                    "Video was skipped before it was finished. Please watch it completely to reduce difficulty";
                break;
            case ShowResult.Failed:
                panelAyuda.transform.FindChild("videoResult").gameObject.transform.FindChild("desc").GetComponent<Text>().text =
                    "An error ocurred watching video, please try again later";
                break;
        }
    }

    public void PararAnimaciones() { //al terminar el nivel pausamos las animaciones de movimiento y ataque
        Animator myAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        myAnimator.SetBool("corriendo", false);
        myAnimator.SetBool("atacando", false);
    }

    public void VerPanelAyuda() {//Visualiza el panel de ayuda que ofrece ver el vídeo del intertitial
        if (panelMuerte.activeSelf || panelCompletado.activeSelf) return;
        // Closing pause first keeps only one of the pause and help panels open.
        if (panelPause.activeSelf) Pausar();

        if (panelAyuda.activeSelf)
        {
            panelAyuda.SetActive(false);
            Time.timeScale = 1;
        }
        else {
            panelAyuda.SetActive(true);
            Time.timeScale = 0;
        }
    }

    //Al pulsar ver vídeo se lanza el rewarded video
    public void AceptarAyuda()
    {
        StartCoroutine(ShowRewardedAdWhenReady());
    }

    //cuando finaliza el video, vemos si se ha pulsado "skip" en el visualizador y mostramos mensaje o reiniciamos nivel
    public void AceptarFinAyuda() {
        string txtVideoResult= panelAyuda.transform.FindChild("videoResult").gameObject.transform.FindChild("desc").GetComponent<Text>().text;
        // The outcome is read back from the result text, so these substrings must match the
        // messages set in HandleShowResult.
        if (txtVideoResult.Contains("was skipped")) panelAyuda.transform.FindChild("videoResult").gameObject.SetActive(false);
        else {
            if (txtVideoResult.Contains("error ocurred")) panelAyuda.transform.FindChild("videoResult").gameObject.SetActive(false);
            else {
                RejugarNivel();
            }
        }
    }

    public void PausarAudios() {
        AudioSource[] objetos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource tmp in objetos) {
            tmp.Pause();
        }
    }
    public void ReanudarAudios() {
        AudioSource[] objetos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource tmp in objetos) {
            tmp.UnPause();
        }
    }

    public Image SpriteFondo;
    public Texture2D background;
    public void CargarBackground() {
        // The pivot is the bottom-left corner and 100 pixels map to one world unit.
        SpriteFondo.sprite = Sprite.Create(background, new Rect(0, 0, background.width, background.height), new Vector2(0, 0), 100);
    }

    private void QuitarBannerAdmob() {
        // Same condition as the banner request in InicializarDatos, so the banner is only removed
        // when one may have been requested.
        if (PlayerPrefs.GetInt("BLOCK_ADS") != 1 && PlayerPrefs.GetInt("ADMOB_BANNER") > 0) //Solo muestro el banner si no es admob y estan activados los banners (son nulos)
            Camera.main.GetComponent<GoogleMobileAdsDemoScript>().EliminarBanner();
    }

}
