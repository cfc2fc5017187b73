using UnityEngine;

/// <summary>
/// A shot or special attack hitting something. The name of the shot decides whether it survives the
/// hit.
/// </summary>
public class controlAtaquesEsp : MonoBehaviour {
	
	public float InmunidadTempEsferas;
	
	void Start () {

	}
	
	void Update () {
	}

	void OnCollisionEnter( Collision coll ){
		
		
		string objCollName = coll.gameObject.name;
		string objCollTag = coll.gameObject.tag;
		
		
		// Sí Colisiona con el techo o bloques
		if( objCollName == "techo" || objCollTag == "bomba" || objCollTag == "esfera" || objCollTag == "ladrillo" || objCollTag == "ladrilloV" || objCollTag == "ladrilloEterno" ){
		
			// Sí es una esfera o esfera-bomba ...
			if( objCollTag == "esfera" || objCollTag == "bomba" ){
				
				// Si es esfera-bomba y esta no es divisible no hacer nada salvo destruir disparo o espiral
				if (objCollTag == "bomba" && coll.gameObject.GetComponent<movEsfera>().BombaDivisible==false ){

					// Cuando no es espiral ni proyectil, destruimos el elemento (cualquier clase de disparo)
					if(this.gameObject.name.ToLower().Contains("espiral") == false && this.gameObject.name != "Proyectil"){
						Destroy(this.gameObject);
					}

					return;
				}
				
				
				// Guardamos la temporal para el tiempo de inmunidad de las esferas, antes de hacer que pueda duplicar esfera 
				float tempInmunidadEsferas = this.InmunidadTempEsferas;
				
				// Si no contiene Nube, duplicar esfera, de lo contrario no hacer nada
				if(objCollName.Contains("nube") == false){
					// Spheres named with "nube" are not split or destroyed, but they still count
					// as a boss hit below.
					coll.gameObject.GetComponent<movEsfera>().DuplicarEsfera(this.InmunidadTempEsferas);
				}
				
				// Si es nivel boss, restar vida al boss
				if( GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().EsNivelBoss()){
					GameObject.FindGameObjectWithTag("GameController").GetComponent<controlPartida>().RestarVidaBoss();
				}
				
			}			
		
			// Sí colisiona con destroyParent, destruir su padre
			if( objCollName == "destroyParent" ){
				// Reached only when the object also has one of the tags checked above.
				Destroy( coll.transform.parent.gameObject ); 
			}
		
			// Si no es un ladrillo indestructible
			if (objCollTag != "ladrilloEterno" && objCollName.Contains("nube") == false) {
				// This runs after DuplicarEsfera, so the hit sphere is removed once it has been
				// split.
				Destroy(coll.gameObject);
			}
		
			// Si tag es bomba o ladrilloEterno y el nombre del disparo es disparoespiral, destruir obejto
			if (objCollTag == "bomba" || objCollTag == "ladrilloEterno") {
			
				// Only names containing "disparoespiral" end here. Other spirals keep going.
				if( this.gameObject.name.ToLower().Contains("disparoespiral") ) {
					Destroy(this.gameObject);
				}
			
			}
			
			// Cuando no es espiral ni proyectil, destruimos el elemento (cualquier clase de disparo)
			if(this.gameObject.name.ToLower().Contains("espiral") == false && this.gameObject.name != "Proyectil" && this.gameObject.name.ToLower().Contains("boomerang") == false){
				// Boomerangs survive every hit here, unlike in the bomb branch, which spares only
				// spirals and "Proyectil".
				Destroy(this.gameObject);
			}            
			
		}
		
		
	}

}
