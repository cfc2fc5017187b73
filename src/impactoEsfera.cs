/*
 * Declares only empty Start and Update, so it adds no runtime behaviour.
 */
using UnityEngine;

public class impactoEsfera : MonoBehaviour {
	
	void Start () {
		
		
	}
	
	void Update () {
		
		
	}
	
}
