/*
 * Runs the in-game pause menu and control picker. Start ticks the checkbox for the saved
 * SteeringControls value (1 buttons, 2 steering wheel, 3 tilt) and clears the static isGamePaused,
 * which GamePlayScript reads to halt its countdown. Pausing freezes time, while resume, restart
 * and home each set timeScale back to 1 and clear the flag. Each option handler saves its value
 * and swaps both the checkbox and the control objects.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	/// <summary>
	/// Static so GamePlayScript can read it without a reference; it survives scene loads, which is
	/// why restart and home clear it.
	/// </summary>
	public static bool isGamePaused;

	public GameObject buttonschecked;
	public GameObject Tiltchecked;
	public GameObject steeringchecked;
	public GameObject steering;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject tiltControl;
	public GameObject BtnControl;
	int busNo;
	// Use this for initialization
	void Start () {

		int condition = PlayerPrefs.GetInt ("SteeringControls", 1);
		if (condition == 1) {
			//use left right buttons and disable other two
			Tiltchecked.SetActive (false);
			steeringchecked.SetActive (false);
			buttonschecked.SetActive (true);
		}
		if (condition == 2) {
			//steering
			Tiltchecked.SetActive (false);
			steeringchecked.SetActive (true);
			buttonschecked.SetActive (false);
		}
		if (condition == 3) {
			//tilt
			Tiltchecked.SetActive (true);
			steeringchecked.SetActive (false);
			buttonschecked.SetActive (false);
		}

		PlayerPrefs.GetInt ("SteeringControls", 1);
		busNo = PlayerPrefs.GetInt ("SelectedBus", 1);


		isGamePaused = false;

	}
	public void ShowPauseDailog()
	{
		gameObject.SetActive (true);
		Time.timeScale = 0;
	}
	public void HidePauseDialog()
	{
		gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void PauseButtonClicked()
	{
		isGamePaused = true;
		ShowPauseDailog ();
		// Pausing sets timeScale to 0, which also stops the Invoke timers and physics until
		// resume.
		Time.timeScale = 0;
	}
	public void ResumeButtonClicked()
	{
		Time.timeScale = 1;
		isGamePaused = false;
		HidePauseDialog ();
	}
	public void RestartButtonClicked()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		// Static fields and Time.timeScale persist across scene loads, so both are reset before
		// the current scene is reloaded.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void HomeButtonClicked()
	{
		isGamePaused = false;
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}
	/// <summary>
	/// These saved values are the ones GamePlayScript.ShowGameButtons reads when the next level
	/// starts.
	/// </summary>
	public void ButtonsOptionClicked()
	{
		PlayerPrefs.SetInt ("SteeringControls", 1);
		buttonschecked.SetActive(true);
		Tiltchecked.SetActive(false);
		BtnControl.SetActive (true);
		tiltControl.SetActive (false);


		steeringchecked.SetActive(false);
		steering.SetActive(false);
	}
	public void TiltOptionClicked()
	{
		PlayerPrefs.SetInt ("SteeringControls", 3);
		buttonschecked.SetActive(false);
		Tiltchecked.SetActive(true);
		BtnControl.SetActive (false);
		tiltControl.SetActive (true);
		steeringchecked.SetActive(false);
		steering.SetActive(false);
	}
	public void SteeringOptionClicked()
	{
		PlayerPrefs.SetInt ("SteeringControls", 2);
		buttonschecked.SetActive(false);
		Tiltchecked.SetActive(false);
		steeringchecked.SetActive(true);
		steering.SetActive(true);
		BtnControl.SetActive (false);
		tiltControl.SetActive (false);
	}
}
