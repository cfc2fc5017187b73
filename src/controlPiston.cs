using UnityEngine;

public class controlPiston : MonoBehaviour {

	public float SegundosPausaArriba;							// Segundos del pistón que permance en el techo (antes de iniciar la bajada)
	public float SegundosPausaAbajo;							// Segundos del pistón que permance en el suelo (antes de iniciar la subida)
	public bool MataPlayer;
	
	public float VelocidadBajada = 2f; 							// Velocidad de la bajada del pistón 
	public float VelocidadSubida = 2f; 							// Velocidad de la subida del pistón 
	public float Techo = 16.5f; 								// Y maxima a la que puede llegar
	public float Suelo = 6.5f; 									// Y minima a la que puede llegar

	/// <summary>
	/// Empty means paused. Only the Invoke targets set "arriba" or "abajo".
	/// </summary>
	private string direccion = string.Empty;					// Variable que contiene la dirección

	void Start () {	
		
		// The first cycle always starts from 16.5 and waits SegundosPausaArriba before going down.
		this.transform.position = new Vector3( this.transform.position.x, 16.5f, this.transform.position.z );   // Posicionamos el píston a la altura 16.5
		// Invoke looks the method up by name, so renaming IniciarBajada or IniciarSubida breaks it
		// without a compile error.
		Invoke("IniciarBajada", SegundosPausaArriba);							// Iniciar el proceso de bajada (lo hacemos con un invocador para que pueda pausarse antes de empezar a bajar)
		
	}
	
	void Update () {
		
		if( this.direccion != string.Empty )
		  { this.MoverPiston(); }
		
	}
	
	/// <summary>
	/// The position is not clamped, so it can pass Techo or Suelo by up to one frame's step. At 2
	/// units/s and 60 fps that is about 0.033. A full 10-unit trip from 16.5 to 6.5 takes 5
	/// seconds.
	/// </summary>
	void MoverPiston(){
		
		// Subir o Bajar en función de la dirección del píston
		if( this.direccion == "arriba" )
			{ this.transform.position = new Vector3( this.transform.position.x, this.transform.position.y + ( this.VelocidadSubida * Time.deltaTime ), this.transform.position.z ); }
		else
			{ this.transform.position = new Vector3( this.transform.position.x, this.transform.position.y - ( this.VelocidadBajada * Time.deltaTime ), this.transform.position.z ); }
		
		
		// Una vez ha llegado al techo, iniciamos la bajada con un pausa
		if(this.transform.position.y >= this.Techo && this.direccion == "arriba" ){
			
			// Clearing the direction also stops this branch from scheduling a second Invoke on
			// every frame of the pause.
			this.direccion = string.Empty; 							    // Vaciamos la dirección para que no llame nuevamente a este metodo (MoverPistón)
			Invoke("IniciarBajada", SegundosPausaArriba);				// Iniciar el proceso de bajada (lo hacemos con un invocador para que pueda pausarse antes de empezar a bajar)
			
		// Si hemos llegado al suelo, invocamos a la función para volver a subir.
		}else if(this.transform.position.y <= this.Suelo && this.direccion == "abajo" ){
			
			this.direccion = string.Empty;							    // Vaciamos la dirección para que no llame nuevamente a este metodo (MoverPistón)
			Invoke("IniciarSubida", SegundosPausaAbajo);				// Iniciar el proceso de subida (lo hacemos con un invocador para que pueda pausarse antes de empezar a subir)
			
		}
		
	}
	
	void IniciarBajada(){
		
		this.direccion = "abajo";
		
	}
	
	void IniciarSubida(){
		
		this.direccion = "arriba";
		
	}
	
	
	void OnCollisionEnter( Collision coll ){
		
		string objCollName = coll.gameObject.name;
		string objCollTag = coll.gameObject.tag;
		
		// Sí qe mata a player y choca con player
		if( this.MataPlayer && coll.gameObject.tag == "Player" && PlayerPrefs.GetInt("SHIELD_ON") != 1 ){
			
			// Damage comes only on first contact. A player who stays touching the piston is not
			// hit again, and a player with SHIELD_ON set to 1 is spared.
			GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().JugadorDañado();
		
		}
		
	}
	
}
