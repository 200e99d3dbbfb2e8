/*
 * Runs one level from start to result. Awake picks the skybox and level prefab from the saved
 * mode, and Start resets state, applies the music setting and places the bus at the level's spawn
 * point. Update counts down only after ObjectiveDialogScript sets isGameStarted and while
 * PauseMenuScript reports no pause, and it calls ShowGameOver when the time runs out. Both endings
 * hide the controls and then chain Invoke calls: a wait image after 2 s, an interstitial 2 s
 * later, and the result dialog 0.4 s after that, which freezes time. isGameComplete, shared by the
 * timer and both endings, keeps the timer from ending an already finished level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour {

	public GameObject timebar;
	/// <summary>
	/// Level length in seconds; Start shows it and copies it into currentTime as the countdown's
	/// starting value.
	/// </summary>
	public float totalTime;
	private float currentTime;
	/// <summary>
	/// Static so ObjectiveDialogScript can start the countdown; Start sets it back to false on each
	/// scene load.
	/// </summary>
	public static bool isGameStarted;
	/// <summary>
	/// Set by both endings; once true, Update no longer triggers game over.
	/// </summary>
	private bool isGameComplete;

	public GameObject GameCompleteDialog,GameFailDialog,objectiveDialogue,pauseDialogue;
	/// <summary>
	/// ShowGameButtons indexes entries 0 to 2 directly, so with a SteeringControls value of 1 to 3
	/// this needs at least three entries.
	/// </summary>
	public GameObject[] GameButtons;
	public Text objecttiveText,reward,timetext,RewardText,LevelText;
	public GameObject waitImg;
	private int MusicControl;
	private GameObject Sound;
	private AudioSource audio;
	/// <summary>
	/// Indexed by level number minus one; SetCarPositions activates the entry for the loaded level.
	/// </summary>
	public GameObject[] LevelFinishPoints;
	public GameObject HeadLight;
    
    void Awake()
    {
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.GameScreen);
        // Mode 1 alternates lighting by level: even levels get the night skybox, dimmed ambient
        // and the directional light turned off, and odd levels the day skybox; e.g. level 4 is
        // night and level 5 is day.
        if (PlayerPrefs.GetInt("SelectedMode") == 1)
        {
            int levelValue = PlayerPrefs.GetInt("LevelValue");
            if (levelValue % 2 == 0)
            {
                RenderSettings.skybox = Resources.Load("Night", typeof(Material)) as Material;
                RenderSettings.ambientSkyColor = new Color(0.382f, 0.382f, 0.382f);
                // GameObject.Find only sees active objects, so this needs an active object named
                // exactly "Directional light".
                GameObject.Find("Directional light").SetActive(false);
            }
            else
            {
                RenderSettings.skybox = Resources.Load("Day", typeof(Material)) as Material;
            }
            Instantiate(Resources.Load("BUS_terrin_01", typeof(GameObject)));
        }

        if (PlayerPrefs.GetInt("SelectedMode") == 2)
        {
            Instantiate(Resources.Load("LEVELS_10", typeof(GameObject)));
        }
    }
	// Use this for initialization
	void Start () {
		
		// Found before being deactivated, because Find cannot locate it afterwards;
		// TurnHeadLightOn relies on this reference.
		HeadLight = GameObject.Find ("Headlight");
		HeadLight.SetActive (false);
		HideGameButtons ();
		//resetting counter
		GameConstant.counter = 0;
		isGameStarted = false;
		isGameComplete = false;
		GameCompleteDialog.SetActive(false);
		GameFailDialog.SetActive (false);
		pauseDialogue.SetActive (false);
		timetext.text = totalTime + "";
		currentTime = totalTime;

		Sound = GameObject.Find("gp");
		audio = Sound.GetComponent<AudioSource>();
		MusicControl = 1;
		// A value of 1 or a missing key gives full volume and 2 mutes; any other value leaves the
		// source's volume as it is.
		int musicOpp = PlayerPrefs.GetInt ("MusicControl", 1);
		if (musicOpp == 1) {
			audio.volume = 1.0f;
		} else if (musicOpp == 2) {
			audio.volume = 0.0f;
		}
		print ("GamePlayLevelValue = " + PlayerPrefs.GetInt ("LevelValue"));
		LevelText.text = "Level "+PlayerPrefs.GetInt ("LevelValue");
		SetCarPositions (PlayerPrefs.GetInt ("LevelValue"));
	}
	/// <summary>
	/// Expects a level of at least 1 and scene objects named "Busses" and "Level{n}SpawnPoint";
	/// e.g. level 3 activates LevelFinishPoints[2] and copies Level3SpawnPoint's position and
	/// rotation onto the bus.
	/// </summary>
	public void SetCarPositions(int SelectedLevel)
	{
		print ("function value for Level="+SelectedLevel);
		LevelFinishPoints [SelectedLevel - 1].SetActive (true);
		GameObject.Find ("Busses").transform.position = GameObject.Find ("Level"+SelectedLevel+"SpawnPoint").transform.position;
		GameObject.Find ("Busses").transform.rotation = GameObject.Find ("Level"+SelectedLevel+"SpawnPoint").transform.rotation;
	}

	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so Time.timeScale = 0 also halts the countdown; it runs only
		// while the level is started, unpaused and above zero.
		if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused) 
		{
				currentTime -= Time.deltaTime;
				timetext.text = ToMinuteSeconds(currentTime);
		}

		// Fires once: isGameComplete blocks repeats, and it also stays set after ShowGameComplete,
		// so a finished level cannot fail afterwards.
		if(isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
		{
			isGameComplete = true;
			ShowGameOver ();
		}
	}

	string ToMinuteSeconds(float time)
	{
		// The cast applies to time before dividing, which truncates to whole seconds; e.g. 125.7
		// becomes 125, giving "2 : 05".
		int min = (int)time/60;
		int sec = (int)time%60;
		if(sec<10)
			return min+" : 0"+sec;
		else
			return min+" : "+sec;
	}

	public void ShowGameComplete()
	{
		// Pays 500 times the mode's current level, e.g. level 3 adds 1500 to UserCash. The next
		// level unlocks only when the current level equals the highest unlocked one, so replaying
		// an older level does not raise totalLevels.
		int mode = PlayerPrefs.GetInt ("SelectedMode");
		int totalLevels = PlayerPrefs.GetInt ("totalLevels"+mode,1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel"+mode,1);
		int cash = PlayerPrefs.GetInt ("UserCash");
		cash = cash + (500 * currentLevel);
		RewardText.text = (500*currentLevel)+"";
		PlayerPrefs.SetInt ("UserCash",cash);
		if (currentLevel == totalLevels) {
			totalLevels = totalLevels + 1;
			PlayerPrefs.SetInt ("totalLevels"+mode,totalLevels);
		}
		isGameComplete = true;
		HideGameButtons ();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		Invoke ("adCallcomp",0.7f);
		float time = PlayerPrefs.GetFloat("Time");
		print(time);
		// Invoke delays follow scaled time, so this chain depends on timeScale staying above zero
		// until GameComplete_Dialouge sets it to 0.
		Invoke("Wait_Img_FunComp",2.0f);
	
	}
	void Wait_Img_FunComp()
	{
		waitImg.SetActive (true);
		Invoke ("ShowAdGameComplete", 2.0f);
	}

	void ShowAdGameComplete()
	{
		// Alternates ad networks with a saved counter: even counts show
		// GoogleMobileAdsDemoScript's interstitial and odd counts Chartboost's. The fail path
		// keeps a separate key and uses the opposite order.
		int adCounter = PlayerPrefs.GetInt("AdCallVC",0);
		if(adCounter % 2 == 0)
		{
			print("Call to Admob Ad");
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial ();
		}
		else
		{
			print("Call to chartboost ad");
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.GameScreen);
		}
		adCounter++;
		PlayerPrefs.SetInt("AdCallVC",adCounter);
		GameObject.Find ("CompleteImage").GetComponent<Image> ().enabled = false;
		Invoke ("GameComplete_Dialouge",0.4f);
	}
	void GameComplete_Dialouge()
	{
		waitImg.SetActive (false);
		GameCompleteDialog.SetActive (true);
		// Freezes gameplay, and any pending Invoke timers, behind the result dialog.
		Time.timeScale = 0;
	}
	/// <summary>
	/// Adds cashWin to the saved UserCash and shows the amount in the reward text.
	/// </summary>
	private void AddCash(int cashWin)
	{
		int cash = PlayerPrefs.GetInt("UserCash");
		reward.text = cashWin+"";
		cash = cash + cashWin;
		PlayerPrefs.SetInt ("UserCash",cash);
	}
	public void HideGameButtons()
	{
		for(int i=0;i<GameButtons.Length;i++)
		{
			GameButtons[i].SetActive(false);
		}
	}
	/// <summary>
	/// Shows every control, then hides some by SteeringControls (default 1): 1 hides index 2, 2
	/// hides 0 and 1, and 3 hides 0 to 2.
	/// </summary>
	public void ShowGameButtons()
	{
		for(int i=0;i<GameButtons.Length;i++)
		{
			GameButtons[i].SetActive(true);
		}
		int option = PlayerPrefs.GetInt ("SteeringControls", 1);
		if (option == 1) {
			//left is button control, right button will disable
			GameButtons [2].SetActive (false);
		} else if (option == 2) {
			//option with right button and steering
			GameButtons [1].SetActive (false);
			GameButtons [0].SetActive (false);
		} else if (option == 3) {
			GameButtons [1].SetActive (false);
			GameButtons [0].SetActive (false);
			GameButtons [2].SetActive (false);
		}
	}
	public void ShowGameOver()
	{
		// Stops the gameplay music, clears FinalPositionScript.complt and starts the same 2 s, 2
		// s, 0.4 s chain that completion uses.
		GameObject.Find ("FailImage").GetComponent<Image> ().enabled = true;
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("gp").GetComponent<AudioSource> ().Stop ();
		isGameComplete = true;
		HideGameButtons ();
		FinalPositionScript.complt = false;
		Invoke ("Wait_Img_Fun",2.0f);
	}
	void Wait_Img_Fun()
	{
		waitImg.SetActive (true);
		Invoke ("ShowAdGameOver", 2.0f);
	}

	void ShowAdGameOver()
	{
		int adCounter = PlayerPrefs.GetInt("AdCallCV",0);
		if(adCounter % 2 == 0)
		{
			print("Call to chartboost ad");
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.GameScreen);
		}
		else
		{
			print("Call to Admob Ad");
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial ();
		}
		adCounter++;
		PlayerPrefs.SetInt("AdCallCV",adCounter);

		GameObject.Find ("FailImage").GetComponent<Image> ().enabled = false;
		Invoke ("GameOVER_Dialouge",0.4f);
	}
	void GameOVER_Dialouge()
	{
		waitImg.SetActive (false);
		GameFailDialog.SetActive (true);
		Time.timeScale = 0;
	}
	/// <summary>
	/// Freezes time and shows a Unity Ads ad if one is ready, otherwise the
	/// GoogleMobileAdsDemoScript interstitial.
	/// </summary>
	public void pauseButtonClicked()
	{
		Time.timeScale=0;
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		pauseDialogue.SetActive (true);
	}
	/// <summary>
	/// Toggles the headlight found in Start between active and inactive.
	/// </summary>
	public void TurnHeadLightOn(){
		
		if(HeadLight.activeInHierarchy == true){
			HeadLight.SetActive (false);
		}
		else{

			HeadLight.SetActive (true);

		}
	}
}
