using UnityEngine;

public class RotateWheel : MonoBehaviour {

	public Transform wheel;
	private Vector3 rot,rotx;
	int angle;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// This copies the wheel's local rotation every frame, so the object always mirrors it.
		transform.localRotation = wheel.localRotation;
	}
}
