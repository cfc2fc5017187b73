using UnityEngine;

public class gestionarFarolillo : MonoBehaviour {

	public float VelocidadCaida = 3f;
	
	public AudioClip sonidoBoom;
	public GameObject Boom;
	
	void Update () {
		// The lantern keeps falling until it hits something that counts as ground.
		this.transform.position = new Vector3( this.transform.position.x, this.transform.position.y - (this.VelocidadCaida * Time.deltaTime ), this.transform.position.z );
	
	}
	
	void OnCollisionEnter( Collision coll ){
		
		
		string objCollName = coll.gameObject.name.ToLower();
		string objCollTag = coll.gameObject.tag;
		
		// Si el farolillo cae al suelo explota
		if( objCollName.Contains("terrain") || objCollName.Contains("base") || objCollName.Contains("suelo") || objCollTag == "suelo" ){
			
			
			// Instanciamos la explosión
			Instantiate( Boom, this.transform.position, this.transform.rotation );
		
			
			// Si tiene el sonido activado
			if(PlayerPrefs.GetInt("SOUND") == 1){
				AudioSource.PlayClipAtPoint( sonidoBoom, GameObject.FindGameObjectWithTag("MainCamera").transform.position, 0.3f);
			}
			
			// Detectamos colliders hallados dentro de la explosion
			Collider[] collidersBoom = Physics.OverlapSphere(this.transform.position, 2.5f);
			
			// Por cada collider ...
			foreach( Collider colliderBoom in collidersBoom ){
				
				// Sí es player, finaliza la partida
				if( colliderBoom.gameObject.tag=="Player" && PlayerPrefs.GetInt("SHIELD_ON") != 1){
					// Called once per player collider inside the sphere, so a player with several
					// colliders is damaged several times.
					GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().JugadorDañado();
				}
				
			}
			
			// Destruimos el farolillo
			Destroy(this.gameObject);
			
		}
		
		
	}
	
}
