// Stand-in for the Google Mobile Ads sample script: no ad service here; it logs the interstitial it would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public void ShowInterstitial () {
		Debug.Log ("AdMob: showing an interstitial");
	}
}
