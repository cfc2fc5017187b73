using UnityEngine;
using static Piezas;

public static class EscenaNivel {
	public static void Construir (int mundo, int nivel) {
		Camara (new Vector3 (4.5f, 4f, -11f));
	}
}
