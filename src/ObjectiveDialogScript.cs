/*
 * Shows the level objective with time frozen from Start. Its OK button reveals the controls,
 * starts the GamePlayScript countdown, restores time and hides the dialog.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	AudioSource sound;
	// Use this for initialization
	void Start () {
		Time.timeScale = 0;
	}
	
	public void ShowObjectiveDialog () {
		gameObject.SetActive (true);
	}

	public void HideObjectiveDialog()
	{
		gameObject.SetActive (false);
	}

	public void OkButtonClicked()
	{
		FindObjectOfType<GamePlayScript> ().ShowGameButtons ();
		GamePlayScript.isGameStarted = true;
		Time.timeScale = 1;
		HideObjectiveDialog ();
	}
}
