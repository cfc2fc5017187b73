/*
 * Checks how the menu scene fills its ad keys in PlayerPrefs when http_proxy points at a local
 * port. If a Python server is serving stubs/menu_config_server.py, the four keys must match the
 * '#'-separated numbers in stubs/menu-config. If nothing is listening, they must be 230, 60, 0 and
 * 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Job M2: the menu reads its ad settings from the configuration server through http_proxy.</summary>
public class ServidorTests : IDisposable {
	public ServidorTests () { Motor.Reiniciar (); Juego.Registrar (); }
	/// <summary>
	/// Clearing http_proxy keeps the proxy setting from leaking into later tests.
	/// </summary>
	public void Dispose () { Environment.SetEnvironmentVariable ("http_proxy", null); }

	/// <summary>
	/// Listening on port 0 lets the operating system pick an unused port, which is read back and
	/// then released.
	/// </summary>
	static int PuertoLibre () {
		var l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return puerto;
	}

	static void MenuHastaRespuesta () {
		Motor.Cargar ("menu");
		// The loop runs frames until both last keys exist, capped at 500 frames.
		for (int i = 0; i < 500 && !(PlayerPrefs.HasKey ("AD_PROB") && PlayerPrefs.HasKey ("ADMOB_INTER")); i++) { Motor.Frame (); }
	}

	[Fact]
	public void ConServidorGuardaLosNumerosQueSirve () {
		string raiz = AppContext.BaseDirectory;
		// The loop walks up from the build directory until it finds the stubs folder.
		while (!File.Exists (Path.Combine (raiz, "stubs", "menu_config_server.py"))) { raiz = Path.GetDirectoryName (raiz); }
		int puerto = PuertoLibre ();
		using Process servidor = Process.Start ("python3", Path.Combine (raiz, "stubs", "menu_config_server.py") + " " + puerto);
		try {
			// The loop retries the connection up to 100 times, 50 ms apart, so the menu is not
			// loaded before the server listens.
			for (int i = 0; i < 100; i++) {
				try { using (new TcpClient ("127.0.0.1", puerto)) { break; } } catch (SocketException) { System.Threading.Thread.Sleep (50); }
			}
			Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + puerto);
			MenuHastaRespuesta ();
			string[] ads = File.ReadAllText (Path.Combine (raiz, "stubs", "menu-config", "ads")).Trim ().Split ('#');
			string[] admob = File.ReadAllText (Path.Combine (raiz, "stubs", "menu-config", "admob")).Trim ().Split ('#');
			Assert.Equal (int.Parse (ads[0]), PlayerPrefs.GetInt ("AD_TIMER"));
			Assert.Equal (int.Parse (ads[1]), PlayerPrefs.GetInt ("AD_PROB"));
			Assert.Equal (int.Parse (admob[0]), PlayerPrefs.GetInt ("ADMOB_BANNER"));
			Assert.Equal (int.Parse (admob[1]), PlayerPrefs.GetInt ("ADMOB_INTER"));
		} finally {
			servidor.Kill ();
		}
	}

	[Fact]
	public void SinServidorQuedanLosValoresPorDefecto () {
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + PuertoLibre ());
		// ADMOB_BANNER is preset to 9 so that reading 0 afterwards shows the default was written
		// and the value was not just left unset.
		PlayerPrefs.SetInt ("ADMOB_BANNER", 9);
		MenuHastaRespuesta ();
		Assert.Equal (230, PlayerPrefs.GetInt ("AD_TIMER"));
		Assert.Equal (60, PlayerPrefs.GetInt ("AD_PROB"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ADMOB_BANNER"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ADMOB_INTER"));
	}
}
