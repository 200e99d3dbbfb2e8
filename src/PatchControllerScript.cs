/*
 * Rotates this object about y in 60-degree steps with an iTween spring ease, keeping the target
 * angle in currentAngle.
 */
using UnityEngine;

public class PatchControllerScript : MonoBehaviour {

	int currentAngle;
	bool right;
	// Use this for initialization
	void Start () {
		currentAngle = 0;
		right = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void RotateClockWise()
	{		
		// The target is absolute and negated: after two clockwise clicks currentAngle is 120 and y
		// tweens to -120.
		currentAngle = currentAngle + 60;
		iTween.RotateTo (gameObject, iTween.Hash (
			"y",-currentAngle,
			"easeType","spring",
			"loopType","none"
		));
	}
	public void RotateAntiClockWise()
	{
		currentAngle = currentAngle - 60;
		iTween.RotateTo (gameObject, iTween.Hash (
			"y",-currentAngle,
			"easeType","spring",
			"loopType","none"
		));
	}
}
