using UnityEngine;

/// <summary>
/// Spins each physics step at rotarX/Y/Z degrees per second; zero or negative leaves that axis
/// still.
/// </summary>
public class rotacion : MonoBehaviour {
    public float rotarX;
    public float rotarY;
    public float rotarZ;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//segun physics
	void FixedUpdate () {
		if (rotarX>0){
			transform.Rotate (Vector3.right * rotarX * Time.deltaTime);
		}
		if (rotarY>0){
			transform.Rotate (Vector3.up * rotarY * Time.deltaTime);
		}
		if (rotarZ>0){
			transform.Rotate (Vector3.forward * rotarZ * Time.deltaTime);
		}
	}
}
