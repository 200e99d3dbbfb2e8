// Stand-in for the Chartboost SDK (ChartboostSDK): no ad service here; it logs the interstitial it would cache or show.
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static CBLocation GameScreen = new CBLocation ();
	}

	public static class Chartboost {
		public static void cacheInterstitial (CBLocation location) {
			Debug.Log ("Chartboost: caching an interstitial");
		}

		public static void showInterstitial (CBLocation location) {
			Debug.Log ("Chartboost: showing an interstitial");
		}
	}
}
