/*
 * Drives a bouncing ball that moves sideways at a fixed speed velX; each time it lands, its upward
 * speed is set so it rises to a height chosen by its size. InicializaEsfera derives scale and
 * bounce height from size, and Start adjusts speed and difficulty once per original ball.
 * DuplicarEsfera splits a ball into two clones one size smaller that head in opposite directions
 * and copy its settings. A shadow object follows each ball. OnDestroy adds points to L0_POINTS and
 * asks the controller to complete the level when no "esfera" remains outside boss and survival
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class movEsfera : MonoBehaviour {

    public int probabilidadPremio;
    public GameObject[] premios;
    public GameObject explosion;
    public AudioClip SonidoExplosion;
    public bool BombaDivisible;
    public bool NacerMismoSitio;
    public GameObject sombra;
    public float InmunidadTemporal = 0f;

    private GameObject newSombra;
    private int x;
    /// <summary>
    /// Velocity recorded in FixedUpdate and at the end of each collision, so OnCollisionEnter works
    /// from the value before the physics step that produced the contact.
    /// </summary>
    private Vector3 Vel_in;
    /// <summary>
    /// Target bounce height above the surface landed on, set by InicializaEsfera from size.
    /// </summary>
    private float newAltura;
    public float velX = 1.9f;
    public float AlturaMax = 8.5f;
    public float AlturaMin = 3.2f;
    public bool ComienzoDerecha = true;
    /// <summary>
    /// Current size step, from 1 (smallest) up to sizesQty; a ball splits only while size is above
    /// 1.
    /// </summary>
    public int size = 3;
    public int sizesQty = 3;
    public int sizeReduction = 30;
    public float MaxRadius = 2.5f;
    public int puntosXGolpe = 100;

    private string NombreNivel = string.Empty;
    // Set by DuplicarEsfera: a clone's values were already adjusted by its parent's Start.
    private bool esClon;

    // Use this for initialization
    void Start () {
        // Raises the lower bounce height to at least 5 and keeps AlturaMax at least as high.
        if(AlturaMin < 5f){
            AlturaMin = 5f;
            if(AlturaMax < AlturaMin){
                AlturaMax = AlturaMin;
            }
        }
        // Fast balls are slowed once: e.g. 6 becomes 4.5 and 4 becomes 3.4.
        if(velX >= 5 && !esClon){
            velX = velX*0.75f;
        }
        else if(velX >= 3 && !esClon){
            velX = velX*0.85f;
        }
        // Easy mode, outside survival and boss scenes: slower, one size smaller with one fewer
        // split step, higher minimum bounce, and 1.5x prize chance (20 becomes 30). Like the speed
        // cut above, it is applied once: clones keep their parent's values.
        if(PlayerPrefs.GetInt("LEVEL_EASY") == 1 && !EsSurvival() && !EsNivelBoss() && !esClon){
            velX = velX / 1.5f;
            if(size > 1){
                size--;
                sizesQty--;
            }
            AlturaMin = AlturaMin*1.1f;
            probabilidadPremio = (int)(probabilidadPremio*1.5f);
        }
        // Balls whose name contains bombasuelo get no bounce height.
        if(gameObject.name.ToLower().Contains("bombasuelo")){
            AlturaMax = 0f;
            AlturaMin = 0f;
        }
        // Integer division: 100 becomes 1 and 250 becomes 2. DuplicarEsfera multiplies by 100 for
        // clones, so this division in their Start gives the same value again.
        puntosXGolpe=puntosXGolpe/100;
        InicializaEsfera();
        if(sombra == null){
            sombra = (GameObject)Resources.Load("sombra");
        }
        if(sombra !=  null){
            NombreNivel = SceneManager.GetActiveScene().name.ToString().ToUpper();
            // size/2 is integer division, so size 3 places the shadow's z 1 unit below the ball's
            // y. W2 and W3 scenes fix it at z = 0.
            float newY = transform.position.y - size/2;
            if(NombreNivel.Contains("W2") || NombreNivel.Contains("W3")){
                newY = 0;
            }
            Vector3 newPosition = new Vector3( transform.position.x, 0.05f, newY );
            newSombra = (GameObject)Instantiate( sombra, newPosition, sombra.transform.rotation );
            newSombra.transform.localScale = new Vector3( transform.localScale.x*.65f, transform.localScale.y*.65f, transform.localScale.z*.65f );
        }

        // Disables the collider for InmunidadTemporal seconds, so the ball passes through
        // everything until QuitarInmunidad enables it again.
        if(InmunidadTemporal > 0){
            GetComponent<SphereCollider>().enabled = false;
            Invoke("QuitarInmunidad", InmunidadTemporal);
        }
    }

    public bool EsSurvival(){
        if(SceneManager.GetActiveScene().name.ToString().ToLower() == "survival"){
            return true;
        }
        return false;
    }

	/// <summary>
	/// Sets the starting horizontal velocity and derives scale and bounce height from size. Scale
	/// shrinks by sizeReduction percent for each step below sizesQty: with MaxRadius 2.5, reduction
	/// 30, sizesQty 3 and size 1, it is 2.5 × 0.7 × 0.7 = 1.225.
	/// </summary>
	public void InicializaEsfera () {
        if(ComienzoDerecha){
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3( velX, Vel_in.y, 0 );
        }
        else{
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3( -velX, Vel_in.y, 0 );
        }
        float newScale = MaxRadius;
        for(x = sizesQty; x > size; x--){
            float sizeNoReduction = 100-sizeReduction;
            float dec = sizeNoReduction / 100;
            newScale = (newScale*dec);
        }
        // Heights are spread evenly from AlturaMin to AlturaMax: with 5 and 8.5 over 3 sizes the
        // step is 1.75, so size 2 bounces to 6.75 and size 1 to 5.
        float pasosAltura = (AlturaMax - AlturaMin)/( sizesQty -1 );
        newAltura = AlturaMax;
        if(size < sizesQty){
            newAltura = AlturaMax - pasosAltura * (sizesQty - size);
        }
        transform.localScale = new Vector3( newScale, newScale, newScale);
        // A divisible bomb gets size 999 after its scale is set, so it keeps splitting. Its clones
        // get 998, which gives full scale and AlturaMax, and are set back to 999 here in turn.
        if(tag == "bomba" && BombaDivisible){
            size = 999;
            sizeReduction = 0;
        }
	}

	void Update () {
	
	}

	/// <summary>
	/// Keeps the shadow under the ball, using the same placement as Start.
	/// </summary>
	void FixedUpdate () {
        Vel_in = gameObject.GetComponent<Rigidbody>().velocity;

        if(sombra !=  null){
            float newY = transform.position.y - size/2;
            if(NombreNivel.Contains("W2") || NombreNivel.Contains("W3")){
                newY = 0;
            }
            newSombra.transform.position = new Vector3( transform.position.x, 0.05f, newY );
        }
    }

    void OnCollisionEnter ( Collision coll ) {
        // Touching the player damages it unless SHIELD_ON is 1; the bounce below is still applied.
        if(coll.gameObject.tag == "Player" && PlayerPrefs.GetInt("SHIELD_ON") != 1){
            GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().JugadorDañado();
        }
        var contact = coll.contacts[0];
        Vector3 reflect = Vector3.Reflect( Vel_in, contact.normal );
		// A normal pointing left means the ball hit something on its right, so it turns left at
		// exactly velX; ladrillo contacts keep the velocity physics gave. A purely vertical
		// contact keeps the previous direction at speed velX.
		if (contact.normal.x < 0.0f) {
            if(coll.gameObject.tag != "ladrillo"){
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3( -velX, Vel_in.y, 0 );
            }
		} else if (contact.normal.x > 0.0f) {
            if(coll.gameObject.tag != "ladrillo"){
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3( velX, Vel_in.y, 0 );
            }
        } else {
            float speed = 0.0f;
            if(velX > 0.0f){
                speed = velX*Mathf.Sign(Vel_in.x);
            }
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(speed, gameObject.GetComponent<Rigidbody>().velocity.y, 0);
        }
        // Vertical response is skipped for piston contacts.
        if(coll.gameObject.tag != "piston"){
            if (contact.normal.y < 0.0f) {
                // Contacto inferior
                if(Mathf.Abs(Vel_in.y) < 1){
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x, -1, 0);
                }
                else{
                    gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x, -Mathf.Abs(Vel_in.y), 0);
                }
            } else if (contact.normal.y > 0.0f) {
                // Contacto superior
                float height = transform.position.y - (newAltura+coll.transform.position.y);
                // height is how far below the target the ball is, kept at 0 or less. The speed is
                // sqrt(2 × height × gravity.y × mass); both factors are negative, so the root is
                // real. With mass 1, gravity -9.81, the ball at y 1 on a floor at 0 and newAltura
                // 8.5: height is -7.5 and the speed ≈ 12.1.
                if(height > 0){
                    height = 0.0f;
                }
                float newSpeed = Mathf.Sqrt(2 * height * Physics.gravity.y * gameObject.GetComponent<Rigidbody>().mass);
                // A zero result would leave the ball on the surface, so it gets a minimal lift of
                // 1.
                if(newSpeed == 0){
                    newSpeed = 1.0f;
                }
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x, newSpeed, 0);
            }
        }
        Vel_in = gameObject.GetComponent<Rigidbody>().velocity;
	}

    void OnDestroy () {
        // Points are doubled with the Golden chain and are zero unless STATE is 1.
        int puntosExtraEnDestroy = puntosXGolpe;
        if(PlayerPrefs.GetString("MAIN_ATTACK") == "Golden chain"){
            puntosExtraEnDestroy = Mathf.FloorToInt(puntosExtraEnDestroy*2);
        }
        if(PlayerPrefs.GetInt("STATE") != 1){
            puntosExtraEnDestroy = 0;
        }
        PlayerPrefs.SetInt("L0_POINTS", PlayerPrefs.GetInt("L0_POINTS")+puntosExtraEnDestroy);
        // The level completes only while playing, when no esfera is left, a GameController exists,
        // and the scene is neither a boss nor a survival level.
        if(PlayerPrefs.GetInt("STATE") == 1 && GameObject.FindGameObjectsWithTag("esfera").Length <= 0 && GameObject.FindGameObjectWithTag("GameController") && !GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsNivelBoss() && !GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsSurvival()){
            GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().CompletarPartida();
        }
        // Bombs vanish without an explosion or sound.
        if(tag != "bomba"){
            Instantiate( explosion, transform.position, transform.rotation);
            if(PlayerPrefs.GetInt("SOUND") == 1){ AudioSource.PlayClipAtPoint(SonidoExplosion, GameObject.FindGameObjectWithTag("MainCamera").transform.position); }
        }
        if(sombra !=  null){
            Destroy(newSombra);
        }             
    }

    /// <summary>
    /// Rolls for a prize first, even at the smallest size. If size is above 1, it then spawns two
    /// clones a third of its scale to each side, or at its own spot when NacerMismoSitio is set.
    /// </summary>
    public void DuplicarEsfera(float AplicarInmunidad=0){
        //Gestión de premios
        ComprobarPremio();


        if(size > 1){
            Vector3 newPos1 = new Vector3(transform.position.x-transform.localScale.x/3, transform.position.y, transform.position.z);
            Vector3 newPos2 = new Vector3(transform.position.x+transform.localScale.x/3, transform.position.y, transform.position.z);

            if(NacerMismoSitio){
                newPos1 = transform.position;
                newPos2 = transform.position;
            }

            // Each clone gets size-1 and the parent's current values, with puntosXGolpe multiplied
            // back by 100 for its Start. InicializaEsfera runs before activation, and
            // InmunidadTemporal is set before Start reads it. The upward impulse gives each clone
            // a small hop; this one heads right, the second left.
            GameObject clone = (GameObject)Instantiate( gameObject, newPos2, transform.rotation );
            movEsfera newScript = clone.GetComponent<movEsfera>();
            newScript.velX = velX;
            newScript.AlturaMax = AlturaMax;
            newScript.AlturaMin = AlturaMin;
            newScript.ComienzoDerecha = true;
            newScript.size = (size-1);
            newScript.sizesQty = sizesQty;
            newScript.sizeReduction = sizeReduction;
            newScript.MaxRadius = MaxRadius;
            newScript.probabilidadPremio = probabilidadPremio;
            newScript.premios = premios;
            newScript.explosion = explosion;
            newScript.SonidoExplosion = SonidoExplosion;
            newScript.puntosXGolpe = puntosXGolpe*100;
            newScript.esClon = true;
            newScript.InicializaEsfera();
            newScript.enabled = true;
            newScript.InmunidadTemporal = AplicarInmunidad;
            clone.SetActive(true);
            clone.GetComponent<Rigidbody>().AddForce( Vector3.up*2.5f, ForceMode.Impulse );

            GameObject clone2 = (GameObject)Instantiate( gameObject, newPos1, transform.rotation );
            movEsfera newScript2 = clone2.GetComponent<movEsfera>();
            newScript2.velX = velX;
            newScript2.AlturaMax = AlturaMax;
            newScript2.AlturaMin = AlturaMin;
            newScript2.ComienzoDerecha = false;
            newScript2.size = (size-1);
            newScript2.sizesQty = sizesQty;
            newScript2.sizeReduction = sizeReduction;
            newScript2.MaxRadius = MaxRadius;
            newScript2.probabilidadPremio = probabilidadPremio;
            newScript2.premios = premios;
            newScript2.explosion = explosion;
            newScript2.SonidoExplosion = SonidoExplosion;
            newScript2.puntosXGolpe = puntosXGolpe*100;
            newScript2.esClon = true;
            newScript2.InicializaEsfera();
            newScript2.enabled = true;
            newScript2.InmunidadTemporal = AplicarInmunidad;
            clone2.SetActive(true);
            clone2.GetComponent<Rigidbody>().AddForce( Vector3.up*2.5f, ForceMode.Impulse );

            // Size 0 stops this ball from splitting again.
            size=0;
        }
    }

    public void ComprobarPremio(){
        // The upper bound is exclusive, so rnd runs from 0 to 98 and a probabilidadPremio of 20
        // gives 20 chances in 99.
        int rnd = UnityEngine.Random.Range(0, 99);
        if(rnd < probabilidadPremio){
            int rndPremio = UnityEngine.Random.Range(0, premios.Length);
            GameObject clone = (GameObject)Instantiate( premios[rndPremio], transform.position, transform.rotation );
            gestionPremios scriptPremio = clone.GetComponent<gestionPremios>();
            scriptPremio.inicializarPremio();
        }
    }

    public void OnDisable() {
    }

    /// <summary>
    /// Same test as in controles: the scene name contains 18.
    /// </summary>
    public bool EsNivelBoss(){
        if(SceneManager.GetActiveScene().name.ToString().Contains("18")){
            return true;
        }
        return false;
    }

    private void QuitarInmunidad(){
        GetComponent<SphereCollider>().enabled = true;
    }

}
