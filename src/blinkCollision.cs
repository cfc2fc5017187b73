using UnityEngine;
using System.Collections;

/// <summary>
/// Disables colliders on contact and re-enables them after BlinkTime seconds, so repeated hits pass
/// through during that window.
/// </summary>
public class blinkCollision : MonoBehaviour {
	
	public GameObject fatherObj;
	public float BlinkTime = 0.5f;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void Blink(){
		
		
		
	}
	
	void OnCollisionEnter( Collision coll ){
		
		// Zero or a negative BlinkTime turns blinking off, and no collider is touched.
		if( this.BlinkTime <= 0 )
			{return;}
		
		// Para cuando no existe tal padre
		if(this.fatherObj == null){
			// Without a father, only this object's own box collider is disabled, and it comes back
			// after BlinkTime.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine( this.ReiniciarCollider( this.gameObject, this.BlinkTime ) );
		}else{
			
			// Por cada child que contiene el padre ...
		    for(int i = 0; i < this.fatherObj.transform.GetChildCount(); i++){
				
				GameObject child = this.fatherObj.transform.GetChild(i).gameObject;
				
				//Comprobamos que estamos intentando borrar es un BoxCollider ...
				if( child.GetComponent<BoxCollider>() ){
					
					//Desactivar momemntaneminte y permitir reactivar de nuevo dicho coillider, dependiendo de los segundos ( blinkTime )
					child.GetComponent<BoxCollider>().enabled=false;
					// Each child's coroutine runs on that child's own blinkCollision, so every disabled
					// collider comes back after the same delay, even when the brick that was hit is gone.
					child.GetComponent<blinkCollision>().StartCoroutine( this.ReiniciarCollider( child, this.BlinkTime ) );
					
				}
				
			}
			
		}
		
   }
	
	// -------------------------- Corrutines
	
	IEnumerator ReiniciarCollider( GameObject child, float delayTime ) {
		
		yield return new WaitForSeconds(delayTime);
		child.GetComponent<BoxCollider>().enabled=true;
		
	}
	// -------------------------- [end] Corrutines
}
