/*
 * Drives a pickup that spins while sinking to y = 0.55. When the player touches it, it applies the
 * effect named by tipoPremio through controlPartida and PlayerPrefs, shows a message, plays a
 * sound if SOUND is 1, and destroys itself.
 */
using UnityEngine;

public class gestionPremios : MonoBehaviour {
	
	public AudioClip sonidoRecompensa;
	
	public string tipoPremio = string.Empty;
	public float velocidad = 3f;
	
	
	void Start () {
		
	}
	
	void Update () {
		
		// Sí no esta quieto ...
		if( this.transform.position.y > 0.55f ){
		
			transform.Rotate(0, 5f, 0);
		
			Vector3 target = new Vector3( this.transform.position.x, 0.55f, 0 );
			this.transform.position = Vector3.MoveTowards(this.transform.position, target, Time.deltaTime * velocidad );
			
		}
		
	}
	
	public void inicializarPremio(){
		
		// Mostrando cara
		this.transform.rotation = Quaternion.Euler(0, 0, 180);
		
	}
	
	void OnCollisionEnter( Collision coll ){
		
		//Sí el objeto que choca es player
		if(coll.gameObject.tag=="Player"){
				
				controlPartida controlP = GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>();;
				string mensaje = string.Empty;
				
				// At most one branch matches, since each compares with a different literal. An
				// unknown tipoPremio still shows an empty message, plays the sound and destroys
				// the pickup.
				if( tipoPremio=="puntos" ){
					PlayerPrefs.SetInt ("L0_POINTS", PlayerPrefs.GetInt("L0_POINTS") + 3);
					mensaje = "+3 extra points!";
				}
				if( tipoPremio=="tiempo" ){
					
					if( EsSurvival() ){
					   controlP.FxInicioPartida -= 5;
					}else{
				   	   controlP.CD += 5;
					}
						
					mensaje = "+5 extra seconds!";
				}
				if( tipoPremio=="slow" ){
					Time.timeScale = 0.75f;					
					mensaje = "Slowed time!";
					GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().normalizeTime(5);
				}
				if( tipoPremio=="inmune" ){
					
					// With three or more accumulated shields, the pickup vanishes with no message,
					// sound or shield.
					if( PlayerPrefs.GetInt("SHIELDS_ACUM") >= 3){
						Destroy(this.gameObject);
						return;
					}else{
						PlayerPrefs.SetInt ("SHIELDS_ACUM", PlayerPrefs.GetInt("SHIELDS_ACUM") + 1);
					}
					
					bool creaPersonajeInmune = false;
					
					
					// Each pickup adds 8 to ShieldSecs, but ActivarEscudo runs only when none were
					// left. For example, 0 becomes 8 and activates the shield, while 5 becomes 13
					// with no new call.
					if( PlayerPrefs.GetInt("ShieldSecs") <= 0){
						creaPersonajeInmune = true;
					}
					
					PlayerPrefs.SetInt ("ShieldSecs", PlayerPrefs.GetInt("ShieldSecs") + 8);
					
				 	mensaje = "Inmunity shield!";
					if(creaPersonajeInmune){
						controlP.ActivarEscudo();
					}
				}
				if( tipoPremio=="arma" ){
					mensaje = "Special weapon!";
					controlP.AtaquesEspeciales();
				}
				
				
				controlP.IniciarMensaje(mensaje);

				if(PlayerPrefs.GetInt("SOUND")==1){
					AudioSource.PlayClipAtPoint(sonidoRecompensa, GameObject.FindGameObjectWithTag("MainCamera").transform.position);
				}
				
				Destroy(this.gameObject);
		}	
		
	}
	
	public bool EsSurvival(){
		
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToString().ToLower() == "survival"){
			return true;
		}

		return false;
	}
	
	 public bool IsNumeric(string s) {
        float output;
        return float.TryParse(s, out output);
    }
	
}
