/*
 * Steers an object toward a target picked once at start, and destroys that object when the target
 * is gone or absent.
 */
using UnityEngine;

public class seguirObjeto : MonoBehaviour {

	public GameObject objetoMover;
	public string EnemigoEncontrar=string.Empty;
	public float speed = 2.0f; 
	private GameObject enemigo;
	
	// Use this for initialization
	void Start () {
		// The target is picked only here, so objects that spawn later are never considered.
		enemigo=BuscaEnemigo();
	}
	
	// Update is called once per frame
	void Update () {
		if (enemigo!=null){
			float step = speed * Time.deltaTime;
			objetoMover.transform.position = Vector3.MoveTowards (objetoMover.transform.position, enemigo.transform.position, step);
		}
		else{
			// Runs when the target has been destroyed, since Unity compares destroyed objects
			// equal to null, or when none was found.
			Destroy(objetoMover.gameObject);
		}
	}

	GameObject BuscaEnemigo(){
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 40f); 
		int i=0;
		GameObject masPequeñoEnemigo=null;
		// Starts at 200, so a size of 200 or more is never chosen as the smallest.
		int sizeMinimo=200;
		GameObject enemigoInfinito=null;
		while (i < hitColliders.Length) {
			if (hitColliders[i].gameObject.tag==EnemigoEncontrar){
				if (enemigoInfinito==null){
					enemigoInfinito=hitColliders[i].gameObject;
				}
				if (hitColliders[i].GetComponent<movEsfera>()!=null && hitColliders[i].GetComponent<movEsfera>().size<sizeMinimo){
					sizeMinimo=hitColliders[i].GetComponent<movEsfera>().size;
					masPequeñoEnemigo=hitColliders[i].gameObject;
				}
			}
			i++;
		}
		if (masPequeñoEnemigo==null){return enemigoInfinito;}
		return masPequeñoEnemigo;
	}
}
