using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour. Attaching it does nothing.
/// </summary>
public class moverObjetosMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
