/*
 * Moves the object back and forth along x between two limits set around its starting x, slowing
 * down near either limit. Start fixes the limits and turns PercentFrenada from a percent of the
 * range into a distance, so it must run before Update. Each Update resets the speed, may slow it,
 * steps toward the current limit and flips direction once past it.
 */
using UnityEngine;

public class MoverHorizontal : MonoBehaviour
{
	public float DistanciaHorizontal = 2f;
	public float velocidad = 3f;
	public bool GoDerecha = true;
	public float PercentFrenada = 10f;
	public float MinPercentSpeed = 15f;
	private float speedTemp;
	private float posIni;
	private float topeIzq;
	private float topeDer;

	// Use this for initialization
	private void Start ()
	{

		this.posIni = base.transform.position.x;
		this.speedTemp = this.velocidad;
		this.topeIzq = this.posIni - this.DistanciaHorizontal;
		this.topeDer = this.posIni + this.DistanciaHorizontal;
		// Example: a DistanciaHorizontal of 2 gives a range of 4, so 10 percent becomes a braking
		// zone of 0.4 units.
		this.PercentFrenada = (this.topeDer - this.topeIzq) * this.PercentFrenada / 100f;
	}

	// Update is called once per frame
	private void Update ()
	{

		this.speedTemp = this.velocidad;
		if (this.PercentFrenada > 0f) {
			this.ReducirVelocidad ();
		}

		//trata de moverse adelante
		if (base.transform.position.x > this.topeIzq && !this.GoDerecha) {
			base.transform.position = new Vector3 (base.transform.position.x - this.speedTemp * Time.deltaTime, base.transform.position.y, base.transform.position.z);
		}
		if (base.transform.position.x < this.topeDer && this.GoDerecha) {
			base.transform.position = new Vector3 (base.transform.position.x + this.speedTemp * Time.deltaTime, base.transform.position.y, base.transform.position.z);
		}
		if (base.transform.position.x < this.topeIzq && !this.GoDerecha) {
			this.GoDerecha = true;
		}
		if (base.transform.position.x > this.topeDer && this.GoDerecha) {
			this.GoDerecha = false;
		}
	}

	private void ReducirVelocidad ()
	{
		float distDer = this.topeDer - base.transform.position.x;
		float distIzq = base.transform.position.x - this.topeIzq;
		if (distDer <= this.PercentFrenada || distIzq <= this.PercentFrenada) {
			float distMin = Mathf.Min (distDer, distIzq);
			// This is the distance to the nearer limit as a percent of the braking zone. With a
			// 0.4 zone and 0.2 left, 0.2 / 0.004 = 50, so speed halves. Below MinPercentSpeed the
			// floor applies, so the object never stops.
			float percent = distMin / (this.PercentFrenada / 100f);
			this.speedTemp = this.velocidad * percent / 100f;
			if (percent < this.MinPercentSpeed) {
				this.speedTemp = this.velocidad * this.MinPercentSpeed / 100f;
			}
		}
	}
}
