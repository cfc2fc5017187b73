/*
 * Tests single components added to bare GameObjects and run only by Motor frames: a horizontally
 * moving platform, a piston and a timed self-destroy. Each test builds its object with Crear and
 * reads its transform after a fixed number of frames or seconds.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Scripts that run on their own, driven by the stand-in's frames (jobs G9 and M12).</summary>
public class PiezasTests {
	/// <summary>
	/// xUnit creates a new instance of the class for each test, so every test starts from a reset
	/// Motor.
	/// </summary>
	public PiezasTests () { Motor.Reiniciar (); }

	static T Crear<T> (string nombre, Vector3 posicion) where T : Component {
		var go = new GameObject (nombre);
		go.transform.position = posicion;
		return go.AddComponent<T> ();
	}

	[Fact]
	public void PlataformaFrenaEnLosExtremosSinBajarDelMinimoYGira () {
		MoverHorizontal plataforma = Crear<MoverHorizontal> ("plataforma", Vector3.zero);
		plataforma.DistanciaHorizontal = 2f; plataforma.velocidad = 3f; plataforma.PercentFrenada = 10f; plataforma.MinPercentSpeed = 15f;
		// One frame is run before the first position is recorded, so the loop measures only
		// movement.
		Motor.Frame ();
		float anterior = plataforma.transform.position.x, pasoCentro = 0f, pasoMinimo = 1f, maxX = 0f, minX = 0f;
		for (int i = 0; i < 400; i++) {
			Motor.Frame ();
			float x = plataforma.transform.position.x, paso = Mathf.Abs (x - anterior);
			if (Mathf.Abs (x) < 1f) { pasoCentro = paso; }
			// pasoMinimo starts at 1 so that any real per-frame step replaces it.
			pasoMinimo = Mathf.Min (pasoMinimo, paso);
			maxX = Mathf.Max (maxX, x); minX = Mathf.Min (minX, x);
			anterior = x;
		}
		// In the middle of the path each step is speed 3 times Motor.Paso. Near the ends the speed
		// drops but never below MinPercentSpeed 15 %, giving a smallest step of 3 × 0.15 × Paso =
		// 0.45 × Paso. The path must reach ±2 with no more than 0.02 of overshoot.
		Assert.Equal (3f * Motor.Paso, pasoCentro, 3);
		Assert.Equal (3f * 0.15f * Motor.Paso, pasoMinimo, 4);
		Assert.InRange (maxX, 2f, 2.02f);
		Assert.InRange (minX, -2.02f, -2f);
	}

	[Fact]
	public void PistonEsperaArribaBajaAlSueloEsperaYSubeAlTecho () {
		controlPiston piston = Crear<controlPiston> ("piston", new Vector3 (3f, 0f, 0f));
		piston.SegundosPausaArriba = 1f; piston.SegundosPausaAbajo = 0.5f;
		piston.VelocidadBajada = 5f; piston.VelocidadSubida = 2.5f;
		// The piston waits 1 s at y 16.5 and then falls at 5 units per second. At 2.0 s it should
		// be at about 16.5 − 5 = 11.5, and at the bottom of about 6.45 by 3.4 s, where it stays
		// through the 0.5 s pause. Rising at 2.5 units per second from about 3.5 s gives about
		// 11.45 at 5.5 s, and it stops at 16.5 by 7.6 s.
		Motor.Esperar (0.9f);
		Assert.Equal (16.5f, piston.transform.position.y, 3);
		Motor.Esperar (1.1f);
		Assert.InRange (piston.transform.position.y, 11.4f, 11.7f);
		Motor.Esperar (1.4f);
		Assert.InRange (piston.transform.position.y, 6.4f, 6.5f);
		Motor.Esperar (0.1f);
		Assert.InRange (piston.transform.position.y, 6.4f, 6.5f);
		Motor.Esperar (2f);
		Assert.InRange (piston.transform.position.y, 11.2f, 11.6f);
		Motor.Esperar (2.1f);
		Assert.InRange (piston.transform.position.y, 16.5f, 16.6f);
		Assert.Equal (3f, piston.transform.position.x);
	}

	[Fact]
	public void DestroyAfterSecsQuitaSuObjetoAlCumplirse () {
		DestroyAfterSecs explosion = Crear<DestroyAfterSecs> ("explosion", Vector3.zero);
		explosion.secsDuracion = 1.5f;
		GameObject go = explosion.gameObject;
		// The object is alive at 1.4 s and gone at 1.6 s, which brackets its 1.5 s lifetime.
		Motor.Esperar (1.4f);
		Assert.True (go);
		Assert.NotNull (GameObject.Find ("explosion"));
		Motor.Esperar (0.2f);
		Assert.False (go);
		Assert.Null (GameObject.Find ("explosion"));
	}
}
