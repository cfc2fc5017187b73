using UnityEngine;

public class controlCuerda : MonoBehaviour {
	
	public float crecimiento = 0.1f;
	public float alturaMaxima = 5.5f;
	
	
	void Start () {
	
	}

	void Update () {
		
	}
	
	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step. At 0.1 per second, growing from 0 to
	/// alturaMaxima 5.5 takes 55 seconds.
	/// </summary>
	void FixedUpdate(){
		
		// Mediante la propiedad crecimiento, aumenta la cuerda constantemente
		this.transform.localScale += new Vector3( 0, crecimiento * Time.deltaTime, 0 );
	
		// Fijamos la cuerda en la X - Z
		this.transform.position = new Vector3( this.transform.position.x, 0, 0 );
		
		// Destruir la cuerda cuando llege a su altura maxima
		if( this.transform.localScale.y >= this.alturaMaxima ){
			Destroy(this.gameObject);
		}
		
	}
	
	void OnCollisionEnter( Collision coll ){
		
		
		string objCollName = coll.gameObject.name;
		string objCollTag = coll.gameObject.tag;
		
		
		// Sí Colisiona con el techo o bloques
		if( objCollName == "techo" || objCollTag == "bomba" || objCollTag == "esfera" || objCollTag == "ladrillo" || objCollTag == "ladrilloV" || objCollTag == "ladrilloEterno" ){
		
			// Sí es una esfera o esfera-bomba ...
			if( objCollTag == "esfera" || objCollTag == "bomba" ){
				
				// Si es esfera-bomba y esta no es divisible no hacer nada salvo destruir la cuerda
				if (objCollTag == "bomba" && coll.gameObject.GetComponent<movEsfera>().BombaDivisible==false ){
					
					Destroy(this.gameObject);

					return;
				}
				
				// Si no contiene Nube, duplicar esfera, de lo contrario no hacer nada
				if(objCollName.Contains("nube") == false){
					// Rope splits pass zero immunity, unlike shots, which pass
					// InmunidadTempEsferas.
					coll.gameObject.GetComponent<movEsfera>().DuplicarEsfera(0);
				}
				
				// Si es nivel boss, restar vida al boss
				if( GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsNivelBoss()){
					GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().RestarVidaBoss();
				}
				
			}			
		
			// Sí colisiona con destroyParent, destruir su padre
			if( objCollName == "destroyParent" ){
				Destroy( coll.transform.parent.gameObject ); 
			}
		
			// Si no es un ladrillo indestructible
			if (objCollTag != "ladrilloEterno" && objCollName.Contains("nube") == false) {
				Destroy(coll.gameObject);
			}

			// The rope is used up by any hit in the list, including unbreakable bricks.
			Destroy(this.gameObject);
			
		}
		
		
	}
	
}
