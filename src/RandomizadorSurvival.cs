/*
 * Spawns spheres, clouds and roulettes at random positions while the saved STATE is 1, and raises
 * the difficulty over time. FixedUpdate compares elapsed time with an interval for each kind and
 * starts a coroutine for each spawn that is due. Each coroutine stamps its last-spawn time, shows
 * the appearance effect for DuracionAparicion, then instantiates a random prefab of that kind.
 * Every UP_LVL_Seconds, RecalculaTiemposAparicion shortens the intervals toward their floors and
 * raises sphere reward, speed and size, which later spheres receive. ColorearCorazones sets ten
 * heart images from the controller's remaining lives.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomizadorSurvival : MonoBehaviour
{
	public GameObject EfectoAparicion;

	public AudioClip SonidoAparicion;

	public float DuracionAparicion;

	public GameObject[] Esferas;

	public GameObject[] Nubes;

	public GameObject[] Ruletas;

	public GameObject[] Pistones;

	public Sprite VidaOk;

	public Sprite VidaKo;

	public GameObject Vidas;

	public int T_Pistones_L1 = 90;

	public int T_Pistones_L2 = 120;

	public int T_Ruletas_Inicial = 120;

	public int T_Ruletas_Tope = 40;

	public int T_Esferas_Inicial = 25;

	public int T_Esferas_Tope = 5;

	public int PremioEsferasIni = 10;

	public int PremioEsferasTope = 50;

	public int PremioEsferasIncremento = 5;

	public float SpeedEsferasIni = 3f;

	public float SpeedEsferasTope = 7f;

	public float SpeedEsferasIncremento = 0.5f;

	public int EsferaSizeIni = 3;

	public int EsfIncrSize4 = 3;

	public int EsfIncrSize5 = 6;

	public int T_Nubes_Inicial = 60;

	public int T_Nubes_Tope = 20;

	public float LeftAparicion = -2f;

	public float RightAparicion = 12f;

	public float TopAparicion = 8.5f;

	public float DownAparicion = 3f;

	public float AlturaNubes = 9f;

	public float AlturaRuletas = 9f;

	public int UP_LVL_Seconds = 5;

	public float UP_LVL_IncrDificultad = 10f;

	private int tiempoTranscurrido;

	private float lastEsfera;

	private float lastNube;

	private float lastRuleta;

	private float lastRecalculo;

	private float aparicionEsfera;

	private float aparicionNube;

	private float aparicionRuleta;

	private int incrementos;

	private int EsferasPremio;

	private float EsferasSpeed;

	private int EsferasSize;

	private void Start ()
	{

		// Backdating by the initial interval makes the first sphere due at the first active step,
		// while clouds and roulettes wait a full interval.
		lastEsfera = Time.time - T_Esferas_Inicial;
		lastNube = Time.time;
		lastRuleta = Time.time;
		lastRecalculo = Time.time;
		aparicionEsfera = T_Esferas_Inicial;
		aparicionNube = T_Nubes_Inicial;
		aparicionRuleta = T_Ruletas_Inicial;
		EsferasPremio = PremioEsferasIni;
		EsferasSpeed = SpeedEsferasIni;
		EsferasSize = EsferaSizeIni;
	}

	private void FixedUpdate ()
	{
		// Nothing happens unless the saved STATE preference is 1.
		if (PlayerPrefs.GetInt ("STATE") != 1) {
			return;
		}
		
		
		tiempoTranscurrido = GameObject.FindGameObjectWithTag ("GameController").GetComponent<controlPartida> ().TiempoPartida;
		
		// Spawning is only checked when the match time is even; on odd values the step does
		// nothing.
		if (tiempoTranscurrido % 2 != 0) {
			return;
		}
		if (GameObject.FindGameObjectsWithTag ("esfera").Length <= 0 && Time.time - lastEsfera > DuracionAparicion) {
			// With no sphere in play and none appearing, the timer is pushed past its interval so one
			// spawns at once.
			lastEsfera = Time.time - (aparicionEsfera + 1f);
		}
		// Recalculation runs at most once per UP_LVL_Seconds, because it restamps lastRecalculo.
		if (Time.time - lastRecalculo > UP_LVL_Seconds) {
			RecalculaTiemposAparicion ();
		}
		if (Time.time - lastEsfera > aparicionEsfera) {
			StartCoroutine (this.InvocarEsfera ());
		}
		if (Time.time - lastNube > aparicionNube) {
			StartCoroutine (this.InvocarNube ());
		}
		if (Time.time - lastRuleta > aparicionRuleta) {
			StartCoroutine (this.InvocarRuleta ());
		}
	}

	private IEnumerator InvocarEsfera ()
	{
		// The time is stamped before the yield, so FixedUpdate steps during the effect do not
		// start a second spawn.
		lastEsfera = Time.time;
		double x = Math.Round (UnityEngine.Random.Range (LeftAparicion, RightAparicion), 2);
		double y = Math.Round (UnityEngine.Random.Range (DownAparicion, TopAparicion), 2);
		GameObject newAparicion = (GameObject)Instantiate (EfectoAparicion, new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 0f, 0f, 0f));

		yield return new WaitForSeconds (DuracionAparicion);
		Destroy (newAparicion);
		// The effect's position is reused, so the sphere appears where the effect was shown.
		GameObject newEsfera = (GameObject)Instantiate (Esferas [UnityEngine.Random.Range (0, Esferas.Length)], new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 0f, 0f, 0f));
		if (PlayerPrefs.GetInt ("SOUND") == 1) {
			AudioSource.PlayClipAtPoint (SonidoAparicion, GameObject.FindGameObjectWithTag ("MainCamera").transform.position);
		}
		var datosEsfera = newEsfera.GetComponent<movEsfera> ();
		var direccionDcha = true;
		// The integer Range excludes 10, so values run from 1 to 9; 1 to 5 pick left, so left is
		// chosen 5 of 9 times.
		var dirRandom = UnityEngine.Random.Range (1, 10);
		if (dirRandom <= 5) {
			direccionDcha = false;
		}
		datosEsfera.ComienzoDerecha = direccionDcha;
		datosEsfera.velX = EsferasSpeed;
		datosEsfera.size = EsferasSize;
		// All values are assigned before InicializaEsfera is called and before the component is
		// enabled.
		datosEsfera.sizesQty = EsferasSize;
		datosEsfera.probabilidadPremio = EsferasPremio;
		datosEsfera.InicializaEsfera ();
		datosEsfera.enabled = true;
		datosEsfera.gameObject.SetActive (true);
	}

	private IEnumerator InvocarNube ()
	{
		lastNube = Time.time;
		double x = Math.Round (UnityEngine.Random.Range (LeftAparicion, RightAparicion), 2);
		double y = AlturaNubes;
		GameObject newAparicion = (GameObject)Instantiate (EfectoAparicion, new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 180f, 0f, 0f));
		yield return new WaitForSeconds (DuracionAparicion);
		Destroy (newAparicion);
		Instantiate (Nubes [UnityEngine.Random.Range (0, Nubes.Length)], new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 0f, 0f, 0f));
	}

	private IEnumerator InvocarRuleta ()
	{
		lastRuleta = Time.time;
		double x = Math.Round (UnityEngine.Random.Range (LeftAparicion, RightAparicion), 2);
		double y = AlturaRuletas;
		GameObject newAparicion = (GameObject)Instantiate (EfectoAparicion, new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 0f, 0f, 0f));
		yield return new WaitForSeconds (DuracionAparicion);
		Destroy (newAparicion);
		Instantiate (Ruletas [UnityEngine.Random.Range (0, Ruletas.Length)], new Vector3 ((float)x, (float)y, 0f), new Quaternion (0f, 0f, 0f, 0f));
	}

	private void RecalculaTiemposAparicion ()
	{
		lastRecalculo = Time.time;
		incrementos++;
		// Example: the reward starts at 10, grows by 5 per recalculation and is capped at 50 after
		// 8 steps.
		EsferasPremio += PremioEsferasIncremento;
		if (EsferasPremio > PremioEsferasTope) {
			EsferasPremio = PremioEsferasTope;
		}
		EsferasSpeed += SpeedEsferasIncremento;
		if (EsferasSpeed > SpeedEsferasTope) {
			EsferasSpeed = SpeedEsferasTope;
		}
		// Size steps to 4 after EsfIncrSize4 recalculations and to 5 after EsfIncrSize5; the
		// second check runs last, so it wins when both hold.
		if (incrementos >= EsfIncrSize4) {
			EsferasSize = 4;
		}
		if (incrementos >= EsfIncrSize5) {
			EsferasSize = 5;
		}
		
		// Example: with 10 percent the factor is 0.1, so the sphere interval drops by (25 - 5) *
		// 0.1 = 2 seconds per step, from 25 to its floor of 5 after 10 steps. Clouds drop by 4
		// seconds and roulettes by 8.
		float factor = UP_LVL_IncrDificultad / 100f;
		aparicionEsfera = aparicionEsfera -  (T_Esferas_Inicial - T_Esferas_Tope) * factor;
		aparicionNube = aparicionNube - (T_Nubes_Inicial - T_Nubes_Tope) * factor;
		aparicionRuleta = aparicionRuleta - (T_Ruletas_Inicial - T_Ruletas_Tope) * factor;
		if (aparicionEsfera < T_Esferas_Tope) {
			aparicionEsfera = T_Esferas_Tope;
		}
		if (aparicionNube < T_Nubes_Tope) {
			aparicionNube = T_Nubes_Tope;
		}
		if (aparicionRuleta < T_Ruletas_Tope) {
			aparicionRuleta = T_Ruletas_Tope;
		}
	}

	public void ColorearCorazones ()
	{
		var vidas = GameObject.FindGameObjectWithTag ("GameController").GetComponent<controlPartida> ().vidasDisponibles;
		// Hearts h1 to h10 are looked up by name under Vidas. The first vidas of them show VidaOk
		// and the rest show VidaKo, so more than 10 lives fills all ten.
		for (int i = 1; i <= 10; i++) {
			if (vidas >= i) {
				Vidas.transform.FindChild ("h" + i).gameObject.GetComponent<Image> ().sprite = VidaOk;
			} else {
				Vidas.transform.FindChild ("h" + i).gameObject.GetComponent<Image> ().sprite = VidaKo;
			}
		}
	}
}
