// Stand-in for the Unity Ads API (UnityEngine.Advertisements): always ready; Show records the placement and reports a result.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		/// <summary>Placements shown, in order.</summary>
		public static readonly List<string> Mostrados = new List<string> ();
		/// <summary>What the next Show reports; the host or a test sets it, then it goes back to Finished.</summary>
		public static ShowResult SiguienteResultado = ShowResult.Finished;

		public static bool isInitialized { get { return true; } }
		public static bool IsReady () { return true; }
		public static bool IsReady (string placementId) { return true; }
		public static void Show (string placementId) { Show (placementId, null); }
		public static void Show (string placementId, ShowOptions options) {
			Mostrados.Add (placementId);
			ShowResult resultado = SiguienteResultado;
			SiguienteResultado = ShowResult.Finished;
			if (options != null && options.resultCallback != null) { options.resultCallback (resultado); }
		}

		internal static void Reiniciar () { Mostrados.Clear (); SiguienteResultado = ShowResult.Finished; }
	}
}
