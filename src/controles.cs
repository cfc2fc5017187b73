/*
 * Turns player input into movement and attacks for the object tagged "Player". On desktop,
 * ControlesPC reads the arrow keys and space each frame. Other callers can use the public Move,
 * Stop and Fire methods, which set the same flags. Update then steps the player along x between
 * two limits and drives the Animator bools "corriendo" and "atacando". Almost everything is gated
 * on the PlayerPrefs value "STATE" being 1, and PlayerPrefs also carry the chosen attack, the
 * sound setting and a temporary attack lock between this class and others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class controles : MonoBehaviour {
	/// <summary>
	/// Player object and its Animator. Both are looked up by tag in Start, and again in Update
	/// while still null, so the player may appear after this script starts.
	/// </summary>
	private GameObject PYR;
	private Animator anim;
	private bool MovingLeft = false;
	private bool MovingRight = false;
	private bool Atacar = false;
	private bool ControlsBlocked = false;
	private bool AttackBlocked = false;
	public float Velocidad = 8.0f;
	/// <summary>
	/// Movement stops once x passes these bounds. The check comes before each step, so the player
	/// can end up to one step beyond them.
	/// </summary>
	private float LimiteIzq = -6.1f;
	private float LimiteDer = 15.0f;
	public GameObject cuerda;
	public GameObject cuerdaDorada;
	public GameObject laser;
	public GameObject disparo;
	public GameObject boomerang;
	/// <summary>
	/// Seconds that attacks stay blocked after a laser shot, cleared by UnlockAttack through
	/// Invoke.
	/// </summary>
	private float CooldownLaser = 0.5f;
	//SFX
	public AudioClip sonidoCuerda;
	public AudioClip sonidoLaser;
	public AudioClip sonidoDisparo;
	public AudioClip sonidoBoomerang;

	// Use this for initialization
	void Start () {
		if(GameObject.FindGameObjectWithTag("Player")){
			PYR = GameObject.FindGameObjectWithTag("Player").gameObject;
			anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		}
        // Removes projectiles left in the scene before play starts.
        LimpiarElementos();
        PlayerPrefs.SetInt("ARMA", 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(PYR == null && GameObject.FindGameObjectWithTag("Player")){
			PYR = GameObject.FindGameObjectWithTag("Player").gameObject;
			anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		}
        // While blocked, keyboard input and movement are skipped, but the public Move and Fire
        // methods do not check this flag.
        if(ControlsBlocked){
            return;
        }
		if(PlayerPrefs.GetInt("STATE") != 1){
			return;
		}
		// On desktop the keyboard overwrites MovingLeft and MovingRight every frame, so flags set
		// through MoveLeft or MoveRight do not last there.
		if(!Application.isMobilePlatform){ ControlesPC(); }

		// Keeps the player on the z = 0 plane.
		if(PYR.transform.position.z > 0 || PYR.transform.position.z < 0){
			PYR.transform.position = new Vector3(PYR.transform.position.x, PYR.transform.position.y, 0);
		}

		// Clears the attack trigger once the animator has entered the attack state, so the
		// animation plays once per attack.
		if(anim.GetBool("atacando")){
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("attack")){
				anim.SetBool("atacando", false);
			}
		}
		if(!MovingLeft && !MovingRight){
			anim.SetBool("corriendo", false);
		}
		else{
			// Both flags may be true at once; the player then steps left and right in the same
			// frame, ending near where it started and facing right.
			if(MovingLeft){
				if(PYR.transform.position.x > LimiteIzq){
					// The target 20 units away only gives a direction; MoveTowards moves Velocidad
					// times the frame time, e.g. 8 × 0.016 s ≈ 0.13 units.
					Vector3 Destino = new Vector3(PYR.transform.position.x - 20, PYR.transform.position.y, 0);
					PYR.transform.LookAt(Destino);
					PYR.transform.position = Vector3.MoveTowards(PYR.transform.position, Destino, Time.deltaTime * Velocidad);
				}
			}
			if(MovingRight){
				if(PYR.transform.position.x < LimiteDer){
					Vector3 Destino = new Vector3(PYR.transform.position.x + 20, PYR.transform.position.y, 0);
					PYR.transform.LookAt(Destino);
					PYR.transform.position = Vector3.MoveTowards(PYR.transform.position, Destino, Time.deltaTime * Velocidad);
				}
			}
		}
	}

	/// <summary>
	/// The flag stays set until StopLeft is called. The call is ignored unless STATE is 1.
	/// </summary>
	public void MoveLeft(){
		if(PlayerPrefs.GetInt("STATE") != 1){
			return;
		}
		MovingLeft = true;
		anim.SetBool("corriendo", true);
	}

	public void StopLeft(){
		MovingLeft = false;
	}

	public void MoveRight(){
		if(PlayerPrefs.GetInt("STATE") != 1){
			return;
		}
		MovingRight = true;
		anim.SetBool("corriendo", true);
	}

	public void StopRight(){
		MovingRight = false;
	}

    public void Fire(){
        if(AtacarPermitido()){
            anim.SetBool("atacando", true); 
            LanzarAtaque();
        }
    }

    public void FireEspecial(){
        if(AtacarPermitido()){
            anim.SetBool("atacando", true); 
            // Unlike ControlesPC, which finds the controller by object path, this uses the object
            // tagged GameController.
            GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EjecutarAtaqueEspecial();
        }
    }

    public void ControlesPC(){
        if (Input.GetKey ("left")) {
			MovingLeft = true;
			anim.SetBool("corriendo", true);
		}
		else{
			MovingLeft = false;
		}

		if (Input.GetKey ("right")) {
			MovingRight = true;
			anim.SetBool("corriendo", true);
		}
		else{
			MovingRight = false;
		}

		// Each press of space fires once, limited by AtacarPermitido; holding it does not fire again.
		if(Input.GetKeyDown(KeyCode.Space)){
			if(AtacarPermitido()){
				anim.SetBool("atacando", true);
                // A non-empty ATAQUE_ESPECIAL replaces the normal attack with the special one.
                if(PlayerPrefs.GetString("ATAQUE_ESPECIAL") != string.Empty){
                    // Picks the object path holding controlPartida: boss scenes use ControlesBoss,
                    // or ControlesBoss2 when the scene name also contains W2.
                    string GameController = "Controles";
                    if(EsNivelBoss()){ GameController = "ControlesBoss"; }
                    if(GameController == "ControlesBoss"){
                        if(SceneManager.GetActiveScene().name.Contains("W2")){
                            GameController = "ControlesBoss2";
                        }                        
                    }
                    controlPartida control_Partida = GameObject.Find(GameController+"/controlPartida").GetComponent<controlPartida>();
                    control_Partida.EjecutarAtaqueEspecial();
                }
                else{
				    LanzarAtaque();
                }
			}
		}
    }

    /// <summary>
    /// A scene counts as a boss level when its name contains 18.
    /// </summary>
    public bool EsNivelBoss(){
        if(SceneManager.GetActiveScene().name.ToString().Contains("18")){
            return true;
        }
        return false;
    }

	/// <summary>
	/// Turns the player toward +z, then spawns the prefab matching MAIN_ATTACK, playing its sound
	/// only when SOUND is 1. An unknown or empty value falls back to a single rope.
	/// </summary>
	public void LanzarAtaque(){
		PYR.transform.LookAt(new Vector3(PYR.transform.position.x, PYR.transform.position.y, 20));
		if(PlayerPrefs.GetString("MAIN_ATTACK") == "Dual chain"){
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoCuerda, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			// Two ropes at slightly different x offsets from the player.
			GameObject clone = (GameObject)Instantiate( cuerda, new Vector3(PYR.transform.position.x-6.65f, 0, 0), transform.rotation );
			clone.GetComponent<controlCuerda>().enabled = true;
			GameObject clone2 = (GameObject)Instantiate( cuerda, new Vector3(PYR.transform.position.x-6.45f, 0, 0), transform.rotation );
			clone2.GetComponent<controlCuerda>().enabled = true;
		}
		else if(PlayerPrefs.GetString("MAIN_ATTACK") == "Golden chain"){
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoCuerda, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			GameObject clone = (GameObject)Instantiate( cuerdaDorada, new Vector3(PYR.transform.position.x-11.2f, 0, 0), transform.rotation );
			clone.GetComponent<controlCuerda>().enabled = true;
		}
		else if(PlayerPrefs.GetString("MAIN_ATTACK") == "Laser"){
			// Blocks further attacks until UnlockAttack runs CooldownLaser seconds later; the
			// laser itself is destroyed after 2 seconds.
			if(CooldownLaser >= 0f){
				AttackBlocked = true;
				Invoke("UnlockAttack", CooldownLaser);
			}
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoLaser, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			GameObject clone = (GameObject)Instantiate( laser, new Vector3(PYR.transform.position.x, 6.2f, 0), transform.rotation );
			StartCoroutine(EliminaElemento(clone,2));
		}
		else if(PlayerPrefs.GetString("MAIN_ATTACK") == "Shotgun"){
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoDisparo, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			GameObject clone = (GameObject)Instantiate( disparo, new Vector3(PYR.transform.position.x, 2, 0), transform.rotation );
			clone.GetComponent<controlAtaquesEsp>().enabled = true;
		}
		else if(PlayerPrefs.GetString("MAIN_ATTACK") == "Boomerang"){
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoBoomerang, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			GameObject clone = (GameObject)Instantiate( boomerang, new Vector3(PYR.transform.position.x, 0, 0), transform.rotation );
			clone.GetComponent<controlAtaquesEsp>().enabled = true;
		}
		else{
			if(PlayerPrefs.GetInt("SOUND") == 1) {AudioSource.PlayClipAtPoint(sonidoCuerda, GameObject.FindGameObjectWithTag("MainCamera").transform.position);}
			GameObject clone = (GameObject)Instantiate( cuerda, new Vector3(PYR.transform.position.x-6.45f, 0, 0), transform.rotation );
			clone.GetComponent<controlCuerda>().enabled = true;
		}
	}
	 
	void UnlockAttack(){
		AttackBlocked = false;
	}
	
	/// <summary>
	/// Besides answering, this destroys every proyectil whose name contains cuerda, laser, disparo
	/// or boomerang, so a new attack replaces the earlier ones; other projectiles are kept. That
	/// happens before the BLOQUEO_TEMPORAL check, so it happens even when that lock makes the call
	/// return false. Returns false when STATE isn't 1, during the laser cooldown, or while
	/// BLOQUEO_TEMPORAL is 1.
	/// </summary>
	public bool AtacarPermitido(){
		if(PlayerPrefs.GetInt("STATE") != 1){
			return false;
		}
		if(AttackBlocked){
			return false;
		}
		int proyectiles = GameObject.FindGameObjectsWithTag("proyectil").Length;
		int proyectilesPermitidos = 0;
		foreach (GameObject element in GameObject.FindGameObjectsWithTag("proyectil")){
			if(element.name.Contains("cuerda") || element.name.Contains("laser") || element.name.Contains("disparo") || element.name.Contains("boomerang")){
                Destroy(element.gameObject);
            }
            else{
                proyectilesPermitidos++;
            }
		}
		proyectiles = proyectiles-proyectilesPermitidos;

        if(PlayerPrefs.GetInt("BLOQUEO_TEMPORAL")==1){
            return false;
        }
        return true;
    }

    void LimpiarElementos(){
		GameObject[] proyectiles = GameObject.FindGameObjectsWithTag("proyectil");
		for(int x = 0; x < proyectiles.Length; x++){
			Destroy(proyectiles[x]);
		}
	}

	/// <summary>
	/// Toggles rather than sets, so each blocking call must be matched by a second call to unblock.
	/// </summary>
	public void BloquearControles(){
		if(ControlsBlocked){
			ControlsBlocked = false;
		}
		else{
			ControlsBlocked = true;
		}
	}

	/// <summary>
	/// Destroys the given object after delayTime seconds; used for the laser.
	/// </summary>
	IEnumerator EliminaElemento (GameObject objeto, float delayTime){
		yield return new WaitForSeconds(delayTime);
		Destroy (objeto);
	}
}
