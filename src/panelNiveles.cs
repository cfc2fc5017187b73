/*
 * Shows the selected world's number and per-level scores, reloading the texts only when
 * WORLD_SELECTED changes; starting at -1 forces the first load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class panelNiveles : MonoBehaviour {

    public Text MundoElegido;
    public Text[] Puntuaciones;

    private int ultimoMundo = -1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(ultimoMundo != PlayerPrefs.GetInt("WORLD_SELECTED")){
            ultimoMundo = PlayerPrefs.GetInt("WORLD_SELECTED");
            RecargarTextos();
        }
	}

    private void RecargarTextos(){
        int x = 1;
        MundoElegido.text = "World " + ultimoMundo;
        foreach(Text t in Puntuaciones) {
            // The n-th text reads key W{world}L{n}_POINTS, e.g. W2L3_POINTS for world 2's third
            // text; a missing key shows 0.
            string clave = "W" + ultimoMundo + "L" + x + "_POINTS";
            t.text = PlayerPrefs.GetInt(clave).ToString();
            x++;
        }
    }

}
