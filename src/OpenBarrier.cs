using UnityEngine;

public class OpenBarrier : MonoBehaviour {

	public Animator phatak1,phatak2;
	public AudioSource trainSound;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Enabling the animators starts the gate animations, and the train sound is turned off 3 s
	/// later in scaled time.
	/// </summary>
	public void openGates(){

		phatak1.enabled = true;
		phatak2.enabled = true;
		Invoke ("disableTrain", 3f);
	}
	void disableTrain(){

		trainSound.enabled = false;
	}
}
