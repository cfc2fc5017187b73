/*
 * Moves the shot straight up at velocidad units per second, pinning z to 0, and destroys it once y
 * reaches alturaMaxima.
 */
using UnityEngine;

public class controlDisparo : MonoBehaviour {
	
	public float velocidad = 6;
	public float alturaMaxima = 8.5f;
	
	void Start () {
		
	}
	
	void Update () {
		
		//Mover objeto
		this.transform.position = new Vector3( this.transform.position.x, this.transform.position.y + (velocidad * Time.deltaTime), 0);

		// Destruir bala sí supera su altura
		if( this.transform.position.y >= this.alturaMaxima ){
			Destroy( this.gameObject );
		}

	}
	
}
