using UnityEngine;

/// <summary>
/// Destroys its GameObject secsDuracion seconds after Start. The delay is read only once.
/// </summary>
public class DestroyAfterSecs : MonoBehaviour {

    public float secsDuracion = 5;

	// Use this for initialization
	void Start () {
        Invoke("DestruirObjeto", secsDuracion);
	}

    void DestruirObjeto(){
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
