// Stand-in for the torch asset's Torchelight script: its light intensity and the maximum the slider allows.
using UnityEngine;

public class Torchelight : MonoBehaviour {
	public float IntensityLight = 1f;
	public float MaxLightIntensity = 1f;
}
