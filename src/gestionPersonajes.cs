/*
 * Spawns one character prefab at the spawnPersonajes object, shifted along x by SumarPosX,
 * choosing the entry whose name contains the stored CHAR_SELECTED string.
 */
using UnityEngine;

public class gestionPersonajes : MonoBehaviour {
	
	public GameObject[] personajes;
	public float SumarPosX;
	
	void Start () {
		
		int n = 0, nPositivo = 0;
		
		foreach( GameObject personaje in personajes ){
			
			// The match ignores case. The last matching entry wins, and if nothing matches, index
			// 0 is spawned.
			if( personaje.name.ToLower().Contains( PlayerPrefs.GetString("CHAR_SELECTED").ToLower() ) ){
				nPositivo = n;
			}
			
			n++;
		}
		
		GameObject spawn = GameObject.FindGameObjectWithTag("spawnPersonajes");
		
		Vector3 movX = new Vector3( spawn.transform.position.x + SumarPosX, spawn.transform.position.y, spawn.transform.position.z );
		
		Instantiate( personajes[ nPositivo ], movX, personajes[ nPositivo ].transform.rotation );
		
	}
	
	void Update () {
		
	}
	
}
