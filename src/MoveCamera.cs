/*
 * Moves a showcase camera between six viewpoints. The left and right handlers step the static away
 * index through 1 to 6 with wraparound, and Update eases the camera's x and z toward an offset
 * from the matching marker, sets its height directly and turns it to look at that marker.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

	public Transform startMarker;
	public Transform endMarker1;
	public Transform endMarker2;
	public Transform endMarker3;
	public Transform endMarker4;
	public Transform endMarker5;
	public float speed;
	private float startTime;
	private float journeyLength;
	private Transform target;
	/// <summary>
	/// Static so other code can read the selected viewpoint (1 to 6); Start resets it to 1.
	/// </summary>
	public static int away;
	bool ismove;

	// Use this for initialization
	void Start () {
		away = 1;
		ismove = true;
	}

	/// <summary>
	/// Wraps 6 around to 1; LeftBtnmoveclick wraps 1 around to 6.
	/// </summary>
	public void RightBtnmoveclick()
	{
		if (away != 6) {
			away += 1;
		} else {
			away = 1;
		}
	}
	public void LeftBtnmoveclick()
	{
		if(away!=1)
		{
			away-=1;
		}
		else
		{
			away = 6;
		}
	}

	
	// Update is called once per frame
	void Update () {

		{
			// speed is the SmoothStep blend factor and is applied each frame; e.g. speed 0.1 moves
			// about 2.8% of the remaining gap per frame, so the camera approaches gradually, while
			// 1 snaps straight to the target.
			if (away == 1 && away != 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, startMarker.position.x + 5, speed), 4, Mathf.SmoothStep (transform.position.z, startMarker.position.z + 9, speed));
				transform.LookAt (startMarker);
			} else if (away == 2 && away != 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker1.position.x + 13, speed), 3, Mathf.SmoothStep (transform.position.z, endMarker1.position.z + 5, speed));
				transform.LookAt (endMarker1.transform);
			} else if (away == 3 && away != 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker2.position.x - 2, speed), 3, Mathf.SmoothStep (transform.position.z, endMarker2.position.z - 12, speed));
				transform.LookAt (endMarker2.transform);
			} else if (away == 4 && away != 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker3.position.x + 8.5f, speed), 3, Mathf.SmoothStep (transform.position.z, endMarker3.position.z - 3, speed));
				transform.LookAt (endMarker3.transform);
			} else if (away == 5 && away != 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker4.position.x + 7, speed), 3, Mathf.SmoothStep (transform.position.z, endMarker4.position.z - 7, speed));
				transform.LookAt (endMarker4.transform);
			} else if (away == 6) {
				transform.position = new Vector3 (Mathf.SmoothStep (transform.position.x, endMarker5.position.x - 10, speed), 3, Mathf.SmoothStep (transform.position.z, endMarker5.position.z + 4, speed));
				transform.LookAt (endMarker5.transform);
			}
		}
	}
}
