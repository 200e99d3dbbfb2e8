// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service here; it logs the ad it would show.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
			Debug.Log ("Unity Ads initialised: " + gameId);
		}

		public static bool IsReady () {
			return initialized;
		}

		public static void Show () {
			Debug.Log ("Unity Ads: showing an ad");
		}
	}
}
