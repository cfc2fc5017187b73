/*
 * Declares only empty Start and Update, so attaching it adds no runtime behaviour.
 */
using UnityEngine;

public class controlLadrillos : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
		
		
	}	
	
	
}
