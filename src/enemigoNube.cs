using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Cloud enemy that wanders between random x targets in topeIzq..topeDch at a fixed height, lowers
/// its "mono" child to throw an object, and falls away once vida reaches zero.
/// </summary>
public class enemigoNube : MonoBehaviour {
		
	public AudioClip sonidoMono;
	public AudioClip hitMono;
	public GameObject[] objetosArrojar;
	public float speed = 3.0f; 
	public float speedMono = 3.0f;
	public float topeIzq= -3.4f;
	public float topeDch= 12.3f;
	public float cuantoBajar= 5f;
	public int vida=5;
	public int SecsAtacar=15;
	public int puntos=200;
	public int ProbPremio=15; //probabilidad premio a obtener
	public bool AtacarAlComenzar;
	public bool moverse=true;

	private bool derecha=true;
	private float yIni;
	private float targetPos;
	private GameObject mono;
	private int estadoAtaque; //0 no ataca, 1 atacando, 2 subiendo
	private float nubeYini;

	private Quaternion rotacionInicial;

	// Use this for initialization
	void Start () {
		//si es nivel facil: menos velocidad y vida, ataca menos y mas premios
		if (PlayerPrefs.GetInt("LEVEL_EASY")==1 && EsSurvival()==false && !EsNivelBoss()) {
			// Easy mode halves speed, allows one hit, and stretches the attack interval and prize
			// chance with truncation, e.g. SecsAtacar 15 becomes 18 and ProbPremio 15 becomes 22.
			speed=speed/2;
			vida=1;
			SecsAtacar=(int)(SecsAtacar*1.2f);
			ProbPremio =(int)(ProbPremio*1.5f);
		}
		// Integer division, so the default 200 awards 2 per hit and any value under 100 awards 0.
		puntos=puntos/100;
		targetPos=Random.Range(topeIzq, topeDch);
		// Requires a child named "mono"; yIni is its resting height, where the rise ends.
		mono=transform.FindChild("mono").gameObject;
		yIni=mono.transform.position.y;
		nubeYini=transform.position.y;
		// Atacar reschedules itself, so attacks repeat every SecsAtacar seconds while the object
		// lives.
		Invoke("Atacar",SecsAtacar);
		rotacionInicial=transform.rotation;
		if (AtacarAlComenzar){
			estadoAtaque=1;
		}
	}

	//si es nivel de boss
	public bool EsNivelBoss(){
		// Any scene whose name contains "18" counts as a boss level.
		if (SceneManager.GetActiveScene ().name.ToString().Contains("18")){return true;}
		return false;
	}

	//si esta en modo survival
	public bool EsSurvival(){
		if (SceneManager.GetActiveScene ().name.ToString().ToLower()=="survival"){return true;}
		return false;
	}

	
	// Update is called once per frame
	void Update () {
		// Rotation and z are forced back every frame, keeping the cloud upright on the z=0 plane
		// whatever it collides with.
		if (transform.rotation!=rotacionInicial){transform.rotation=rotacionInicial;}
		if (transform.position.z!=0){transform.position=new Vector3(transform.position.x, transform.position.y, 0);}
		// A dead cloud stops wandering and attacking while it falls.
		if (vida<=0){return;}
		// Passing targetPos picks a new random target, so the cloud keeps drifting back and forth.
		if (transform.position.x<=targetPos){
			transform.position = new Vector3(transform.position.x +Time.deltaTime * speed, nubeYini, 0);
			if (transform.position.x>targetPos){
				targetPos=Random.Range(topeIzq, topeDch);
			}
		}
		else{
			transform.position = new Vector3(transform.position.x -Time.deltaTime * speed, nubeYini, 0);
			if (transform.position.x<targetPos){
				targetPos=Random.Range(topeIzq, topeDch);
			}
		}
		if (estadoAtaque>0) {
			moverMono();
		}

		//si se sale de la pantalla en plan z, destruir
		if (transform.position.z>1 || transform.position.z<-1){
			GetComponent<BoxCollider>().enabled=false;
			GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
			GetComponent<Rigidbody>().useGravity=true;
			Invoke("Destruir", 2.5f);
		}
	}

	void Atacar(){
		estadoAtaque=1;
		Invoke("Atacar", SecsAtacar);
	}

	/// <summary>
	/// State 1 lowers the monkey by speedMono per second until it is cuantoBajar below yIni, then
	/// throws once and switches to 2, which raises it back to yIni and ends in 0.
	/// </summary>
	void moverMono(){
		if (estadoAtaque==1){
			//bajar
			if (mono.transform.position.y>yIni-cuantoBajar){
				mono.transform.position = new Vector3(mono.transform.position.x, mono.transform.position.y - speedMono * Time.deltaTime , mono.transform.position.z);
			}
			else{
				estadoAtaque=2;
				if (PlayerPrefs.GetInt("SOUND")==1){
					AudioSource.PlayClipAtPoint(sonidoMono, GameObject.FindGameObjectWithTag("MainCamera").transform.position);
				}
				//arrojar objeto
				if (objetosArrojar.Length >0){
					int i = Random.Range(0, objetosArrojar.Length);
					GameObject esfera=(GameObject) Instantiate(objetosArrojar[i], transform.position, objetosArrojar[i].transform.rotation);
					movEsfera mov=esfera.GetComponent<movEsfera>();
					// Every prefab in objetosArrojar must carry a movEsfera component.
					mov.probabilidadPremio=ProbPremio;
				}
			}
		}
		//subir
		if (estadoAtaque==2 && moverse){
			if (mono.transform.position.y<yIni){
				mono.transform.position = new Vector3(mono.transform.position.x , mono.transform.position.y + speedMono * Time.deltaTime , mono.transform.position.z);
			}
			else{
				estadoAtaque=0;
			}
		}
	}

	//si es golpeada
	void OnCollisionEnter (Collision coll) {
		//if hit by arrow
		if (coll.gameObject.tag=="proyectil"){
			int puntosSumar=puntos;
			if (PlayerPrefs.GetString("MAIN_ATTACK")=="Golden chain"){
				// The "Golden chain" attack doubles the points per hit.
				puntosSumar=Mathf.FloorToInt(puntosSumar*2f);
			}
			// Points are stored only while STATE is 1.
			if (PlayerPrefs.GetInt("STATE")==1){
				PlayerPrefs.SetInt("L0_POINTS", PlayerPrefs.GetInt("L0_POINTS") + puntosSumar);
			}
    	//si no se ha destruido es porque no era una esfera de golpe redondeada, destruirlo, pq solo puede pegarle la flecha una vez
			if (!coll.gameObject.name.ToString().ToLower().Contains("espiraldmg")){
				Destroy(coll.gameObject);
			} else{
				//le van a pegar 2 veces en un frame y la nube muere, porque la primera resta y la segunda tambien
				vida -= vida;
			}
			// For an espiraldmg hit vida is already 0 here, so this leaves -1 and one hit kills.
			vida--;
			if (PlayerPrefs.GetInt("SOUND")==1){
				AudioSource.PlayClipAtPoint(hitMono, GameObject.FindGameObjectWithTag("MainCamera").transform.position);
			}
			// Death frees the Y axis and enables gravity so the cloud drops; it is removed 2.5
			// seconds later.
			if (vida<=0){
				GetComponent<BoxCollider>().enabled=false;
				GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
				GetComponent<Rigidbody>().useGravity=true;
				Invoke("Destruir", 2.5f);
			}
		}			
	}


	//destruir enemigo
	void Destruir(){
		//si es ultimo en nivel, acabar nivel e ir al menu
		if (GameObject.FindGameObjectsWithTag("esfera").Length<=1 
			&& GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsNivelBoss()==false
			&& GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsSurvival()==false
			&& GameObject.FindGameObjectWithTag("GameController") && PlayerPrefs.GetInt("STATE")==1) {
			GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().CompletarPartida();
		}
		Destroy(this.gameObject);
	}	
		
}
