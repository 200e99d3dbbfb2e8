/*
 * Activates the path object for the saved LevelValue, counting levels from one.
 */
using UnityEngine;

public class ImossibleLevelsOn : MonoBehaviour {
	public GameObject[] LevelPaths;
	
	void Start()
	{
		LevelPaths [PlayerPrefs.GetInt ("LevelValue") - 1].SetActive (true);
	}
}
