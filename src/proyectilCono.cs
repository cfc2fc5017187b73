/*
 * Moves a projectile upward at velocidad units per second while it grows by crecimiento per second
 * on each axis, then destroys it once y reaches 5.5; starting from y 0 at speed 10, that takes
 * 0.55 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class proyectilCono : MonoBehaviour {

	public float crecimiento = 7f;
	public float velocidad = 10f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3(transform.localScale.x + crecimiento*Time.deltaTime, transform.localScale.y + crecimiento*Time.deltaTime, transform.localScale.z + crecimiento*Time.deltaTime);
		transform.position = new Vector3(transform.position.x, transform.position.y + velocidad*Time.deltaTime,transform.position.z);
		if(transform.position.y >= 5.5f){
			Destroy(gameObject);
		}
	}
}
