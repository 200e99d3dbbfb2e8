/*
 * Runs the level picker. On each enable it shows all ten locks and then removes those up to the
 * mode's saved totalLevels. A level click saves LevelValue, shows a wait panel, and then shows an
 * interstitial 1.5 s later and loads the scene 0.4 s after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject[] locks;
	int currentLevel;
	public GameObject PleaseWait;
	public GameObject MainMenuPanel,BusselectionPanel,LevelselectionPanel;
	/// <summary>
	/// Calling Start here refreshes the locks each time the panel is re-enabled, not just on its
	/// first activation.
	/// </summary>
	void OnEnable()
	{
		print ("Enable");
		Start ();
	}


	void Awake () {

	}
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		int totalLevels = PlayerPrefs.GetInt ("totalLevels"+mode,1);
		// E.g. a totalLevels of 3 stores CurrentLevel 3 and unlocks the first three buttons.
		currentLevel = totalLevels - 1;
		print("cLevel"+currentLevel+"Cmode "+mode+" totLevel "+totalLevels);
		PlayerPrefs.SetInt ("CurrentLevel"+mode,(currentLevel+1));
		for(int i=0;i<10;i++)
		{
			locks[i].SetActive(true);
		}

		for (int j = 0; j < totalLevels; j++) {
			locks[j].SetActive(false);
		}
	}
	public void LevelButtonClicked(int level)
	{
		PlayerPrefs.SetInt ("CurrentLevel"+PlayerPrefs.GetInt ("SelectedMode"), level+1);
		//here load level
		currentLevel = level+1;
		PlayerPrefs.SetInt ("LevelValue", currentLevel);
		print ("LevelValue = "+PlayerPrefs.GetInt("LevelValue"));
		PleaseWait.SetActive (true);
		Invoke ("showad",1.5f);
	}
	void showad()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke ("LoadLevel", 0.4f);
	}
	public void BackButtonClicked()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
		LevelselectionPanel.SetActive (false);
		BusselectionPanel.SetActive (true);
	}
	void LoadLevel()
	{
		PleaseWait.SetActive (false);
		GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
		int Mode = PlayerPrefs.GetInt ("SelectedMode", 1);
		print ("selectedmode =" + Mode);
		// Mode 1 loads Level1 and any other mode loads ImpossibleLevel1; GamePlayScript then reads
		// LevelValue in the new scene.
		if (Mode == 1) {
			Application.LoadLevel ("Level1");
		} else {
			Application.LoadLevel ("ImpossibleLevel1");
		}
	}
}
