using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine's state is static: one test at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A fresh start of the example, as a user's, after the settings given as commands; then its commands and what they print.
public class Play {
	StringWriter output = new StringWriter ();

	public Play (params string[] settings) {
		PlayerPrefs.DeleteAll ();
		Engine.quit = false;
		Time.timeScale = 1;
		Console.SetOut (output);
		foreach (var setting in settings) {
			Program.Command (setting);
		}
		Program.Start ();
	}

	// from the main menu into the level (1 to 10) of the mode, the levels up to unlocked open
	public static Play Level (int mode, int level, int unlocked, params string[] settings) {
		var play = new Play (settings.Concat (new [] { "PlayerPrefs.SetInt SelectedMode " + mode, "PlayerPrefs.SetInt totalLevels" + mode + " " + unlocked }).ToArray ());
		play.Do ("MainMenuScript.PlayButtonClicked", "LevelselectionPanel.SetActive true", "LevelSelectionScript.LevelButtonClicked " + (level - 1), "wait 2");
		return play;
	}

	public string Do (params string[] commands) {
		foreach (var command in commands) {
			Program.Command (command);
		}
		string printed = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	public static GameObject Object (string name) {
		return Engine.objects.First (g => g.name == name);
	}
}
