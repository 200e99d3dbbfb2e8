using UnityEngine;

public class BusSelectionScriptNew : MonoBehaviour {

	public void UnLockEveryThing()
	{
		//all ten levels of both modes
		for (int mode = 1; mode <= 2; mode++) {
			PlayerPrefs.SetInt ("totalLevels"+mode, 10);
		}
	}
}
