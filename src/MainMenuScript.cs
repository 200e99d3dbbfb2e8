/*
 * Runs the main menu. It initializes Unity Ads, counts launches to decide when to offer the rate
 * dialog, opens the exit dialog on Escape, and swaps to the bus selection panel on Play.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScript : MonoBehaviour {
	
	GameObject rateDialogue,exitDialogue;
	public GameObject MainMenuPanel,BusselectionPanel,LevelselectionPanel;
	void Awake()
	{		
	}
		
	// Use this for initialization
	void Start () {
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		// The counter starts at 1 and is incremented before the check, so the first launch counts
		// 2. The dialog appears on counts divisible by 3, i.e. the 2nd, 5th and 8th launch, until
		// AlreadyRated is set.
		int showRateCounter = PlayerPrefs.GetInt("ShowRateDialog",1);
		//check is user already rated us or not
		int Rated = PlayerPrefs.GetInt("AlreadyRated");
		showRateCounter++;
		PlayerPrefs.SetInt("ShowRateDialog",showRateCounter);
		// Each dialog is found while it is still active and then hidden, since Find cannot locate
		// it once inactive.
		rateDialogue = GameObject.Find("RateUsDialogue");
		rateDialogue.SetActive (false);
		exitDialogue = GameObject.Find("ExitDialogue");
		exitDialogue.SetActive (false);
		if((Rated == 0) && ((showRateCounter%3) == 0))
		{
			ShowRateDialogue();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			showExitDialogue();
		}
	}
	public void PlayButtonClicked()
	{
		BusselectionPanel.SetActive (true);
		MainMenuPanel.SetActive (false);
	}
	public void RateButtonClicked()
	{
		// Marked as rated before the dialog shows, so later launches stop offering it
		// automatically.
		PlayerPrefs.SetInt("AlreadyRated",1);
		ShowRateDialogue();
	}
	public void MoreButtonClicked()
	{
		Application.OpenURL("market://search?q=pub:Example Studio");
	}
	void showExitDialogue()
	{
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		exitDialogue.SetActive (true);
	}
	
	void HideExitDialogue()
	{
		exitDialogue.SetActive (false);
	}

	void ShowRateDialogue()
	{
		rateDialogue.SetActive (true);
	}
	void HideRateDialogue()
	{
		rateDialogue.SetActive (false);
	}
	public void likeItClicked()
	{
		rateDialogue.SetActive (false);
		Application.OpenURL ("market://details?id=com.example.heavy.mountain.bus.simulator");
	}
	public void LaterButtonClicked()
	{
		rateDialogue.SetActive (false);
	}
	public void yesButtonCliekd()
	{
		Application.Quit();
	}
	public void noButtonClicked()
	{
		exitDialogue.SetActive (false);
	}
}
