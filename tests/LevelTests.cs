/*
 * Plays a level as a player would. Play.Level opens it, Do sends Program commands and returns text
 * that is searched for log lines, and Play.Object finds an object by name. The tests then read
 * activity, texts, PlayerPrefs, Time.timeScale and audio. They cover the level's start, the
 * objective dialog and timer, failing and completing, pause and controls, the headlight, the
 * barrier, the patch and the steering wheel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests {

	static string Text (string name) {
		return Play.Object (name).GetComponent<Text> ().text;
	}

	/// <summary>
	/// Reads activeSelf rather than activeInHierarchy, so a child of a hidden parent can still
	/// count as active.
	/// </summary>
	static bool Active (string name) {
		return Play.Object (name).activeSelf;
	}

	// the wait image, the ad of this turn, then the dialog with time stopped
	static void WaitImageAdThenDialog (Play play, string ad, string turns, int turn, string dialog) {
		// The 2.1 seconds are 105 frames, and the further 2.5 bring the total to 4.6. The ad
		// counter goes up by one, the dialog shows and time stops.
		play.Do ("wait 2.1");
		Assert.True (Active ("WaitImage"));
		Assert.Contains (ad, play.Do ("wait 2.5"));
		Assert.Equal (turn + 1, PlayerPrefs.GetInt (turns));
		Assert.True (Active (dialog));
		Assert.False (Active ("WaitImage"));
		// With timeScale 0 the engine clock no longer advances, so later waits fire no Invoke.
		Assert.Equal (0, Time.timeScale);
	}

	[Theory]
	[InlineData (1, 2, "Night", false, "BUS_terrin_01(Clone)")]
	[InlineData (1, 3, "Day", true, "BUS_terrin_01(Clone)")]
	[InlineData (2, 4, null, true, "LEVELS_10(Clone)")]
	public void LevelStartsWithItsSkyPrefabSpawnAndFinish (int mode, int level, string sky, bool light, string prefab) {
		Play.Level (mode, level, level, "PlayerPrefs.SetInt MusicControl 2");
		Assert.Equal (sky, RenderSettings.skybox?.name);
		Assert.Equal (light, Active ("Directional light"));
		// Scenes sets a white ambient light, so the night value 0.382 and the dark directional
		// light come from the level's own scripts.
		Assert.Equal (light ? 1 : 0.382f, RenderSettings.ambientSkyColor.r);
		Assert.NotNull (GameObject.Find (prefab));
		var spawn = Play.Object ("Level" + level + "SpawnPoint").transform;
		// The tuples compare field by field, so Busses must carry the spawn point's exact position
		// and angles. For level 3 that is (300, 0, 150), turned 90 on y.
		Assert.Equal ((spawn.position, spawn.rotation), (Play.Object ("Busses").transform.position, Play.Object ("Busses").transform.rotation));
		for (int i = 1; i <= 10; i++) {
			Assert.Equal (i == level, Active ("FinishPoint" + i));
		}
		Assert.Equal ("Level " + level, Text ("LevelText"));
		// MusicControl 2, set as the level opens, is expected to mute the level music.
		Assert.Equal (0, Play.Object ("gp").GetComponent<AudioSource> ().volume);
		foreach (var name in new [] { "GameCompleteDialog", "GameFailDialog", "PauseDialogue", "LeftButton", "RightButton", "Steering", "Headlight" }) {
			Assert.False (Active (name), name);
		}
	}

	[Theory]
	[InlineData (1, true, false)]
	[InlineData (2, false, true)]
	[InlineData (3, false, false)]
	public void ObjectiveHoldsTimeUntilOkThenTheChosenControlsShow (int option, bool buttons, bool steering) {
		var play = Play.Level (1, 1, 1, "PlayerPrefs.SetInt SteeringControls " + option);
		// SteeringControls 1, 2 and 3 check buttons, steering and tilt in turn.
		Assert.Equal ((option == 1, option == 2, option == 3), (Active ("ButtonsChecked"), Active ("SteeringChecked"), Active ("TiltChecked")));
		play.Do ("wait 1");
		Assert.Equal ("60", Text ("TimeText"));
		play.Do ("ObjectiveDialogScript.OkButtonClicked");
		Assert.True (GamePlayScript.isGameStarted);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("ObjectiveDialogue"));
		Assert.Equal ((buttons, buttons, steering), (Active ("LeftButton"), Active ("RightButton"), Active ("Steering")));
	}

	[Theory]
	[InlineData (0, "Chartboost: showing")]
	[InlineData (1, "AdMob: showing")]
	public void TimerRunsOutIntoTheFailDialog (int adCall, string ad) {
		var play = Play.Level (1, 1, 1, "PlayerPrefs.SetInt AdCallCV " + adCall);
		play.Do ("ObjectiveDialogScript.OkButtonClicked", "wait 1.5");
		// The 1 second wait before OK left the display at 60, while 1.5 seconds after OK it shows
		// 0 : 58.
		Assert.Equal ("0 : 58", Text ("TimeText"));
		// This makes 1.5 + 58.6 = 60.1 seconds since OK, just past the 60 second limit.
		play.Do ("wait 58.6");
		Assert.True (Play.Object ("FailImage").GetComponent<Image> ().enabled);
		Assert.True (Play.Object ("LevelCompleteSound").GetComponent<AudioSource> ().isPlaying);
		Assert.False (Play.Object ("gp").GetComponent<AudioSource> ().isPlaying);
		Assert.False (Active ("LeftButton"));
		WaitImageAdThenDialog (play, ad, "AdCallCV", adCall, "GameFailDialog");
	}

	[Theory]
	[InlineData (2, 2, 0, 1000, "AdMob: showing")]
	[InlineData (1, 3, 1, 500, "Chartboost: showing")]
	public void CompletePaysTheLevelPlayedAndUnlocksOnlyFromTheLatest (int level, int unlocked, int adCall, int reward, string ad) {
		// UserCash starts at 100, and totalLevels1 must end at 3 both times. Level 2 with 2
		// unlocked raises it to 3, while replaying level 1 with 3 unlocked leaves it there. The
		// data also pairs AdCallVC 0 with AdMob and 1 with Chartboost, the reverse of AdCallCV
		// above.
		var play = Play.Level (1, level, unlocked, "PlayerPrefs.SetInt AdCallVC " + adCall, "PlayerPrefs.SetInt UserCash 100");
		// Completion is called directly instead of driving the bus to a finish point.
		play.Do ("ObjectiveDialogScript.OkButtonClicked", "GamePlayScript.ShowGameComplete");
		Assert.Equal (100 + reward, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal (reward.ToString (), Text ("RewardText"));
		Assert.Equal (3, PlayerPrefs.GetInt ("totalLevels1"));
		Assert.False (Active ("LeftButton"));
		WaitImageAdThenDialog (play, ad, "AdCallVC", adCall, "GameCompleteDialog");
	}

	[Fact]
	public void PauseHoldsTheTimerUntilResumeThenRestartAndHome () {
		var play = Play.Level (1, 1, 1);
		play.Do ("ObjectiveDialogScript.OkButtonClicked");
		Assert.Contains ("Unity Ads: showing an ad", play.Do ("GamePlayScript.pauseButtonClicked", "PauseMenuScript.PauseButtonClicked"));
		Assert.True (Active ("PauseDialogue"));
		string time = Text ("TimeText");
		// While paused, 5 seconds (250 frames) leave the timer text unchanged.
		play.Do ("wait 5");
		Assert.Equal (time, Text ("TimeText"));
		play.Do ("PauseMenuScript.ResumeButtonClicked", "wait 1");
		Assert.False (Active ("PauseDialogue"));
		Assert.NotEqual (time, Text ("TimeText"));
		// The restart's scene load happens at the end of a frame, so the short wait lets the fresh
		// Level1 replace this one.
		play.Do ("GamePlayScript.pauseButtonClicked", "PauseMenuScript.PauseButtonClicked", "PauseMenuScript.RestartButtonClicked", "wait 0.1");
		Assert.Equal ("Level1", Engine.scene);
		Assert.Equal ("60", Text ("TimeText"));
		int starts = PlayerPrefs.GetInt ("ShowRateDialog");
		play.Do ("GamePlayScript.pauseButtonClicked", "PauseMenuScript.PauseButtonClicked", "PauseMenuScript.HomeButtonClicked", "wait 0.1");
		Assert.Equal ("MainMenu", Engine.scene);
		// Going home starts MainMenu again, and its start adds one to ShowRateDialog.
		Assert.Equal (starts + 1, PlayerPrefs.GetInt ("ShowRateDialog"));
	}

	[Fact]
	public void SteeringOptionIsSavedAndCheckedAtThePauseMenusNextStart () {
		var play = Play.Level (1, 1, 1);
		// Choosing tilt after buttons swaps BtnControl for TiltControl.
		play.Do ("ObjectiveDialogScript.OkButtonClicked", "GamePlayScript.pauseButtonClicked", "PauseMenuScript.PauseButtonClicked", "PauseMenuScript.ButtonsOptionClicked", "PauseMenuScript.TiltOptionClicked");
		Assert.Equal ((true, false), (Active ("TiltControl"), Active ("BtnControl")));
		play.Do ("PauseMenuScript.SteeringOptionClicked");
		Assert.Equal (2, PlayerPrefs.GetInt ("SteeringControls"));
		Assert.Equal ((false, true, false, true, false, false), (Active ("ButtonsChecked"), Active ("SteeringChecked"), Active ("TiltChecked"), Active ("Steering"), Active ("BtnControl"), Active ("TiltControl")));
		// After the restart the check marks come only from the saved SteeringControls value of 2.
		play.Do ("PauseMenuScript.RestartButtonClicked", "wait 0.1");
		Assert.Equal ((false, true, false), (Active ("ButtonsChecked"), Active ("SteeringChecked"), Active ("TiltChecked")));
	}

	[Fact]
	public void HeadlightToggles () {
		var play = Play.Level (1, 1, 1);
		play.Do ("GamePlayScript.TurnHeadLightOn");
		Assert.True (Active ("Headlight"));
		// A second call turns the headlight back off.
		play.Do ("GamePlayScript.TurnHeadLightOn");
		Assert.False (Active ("Headlight"));
	}

	[Fact]
	public void ImpossibleLevelTurnsOnItsPath () {
		// Mode 2 level 4 is expected to turn on Path4 alone.
		Play.Level (2, 4, 4);
		for (int i = 1; i <= 10; i++) {
			Assert.Equal (i == 4, Active ("Path" + i));
		}
	}

	[Fact]
	public void BarrierOpensBothGatesAndTheTrainSoundStopsThreeSecondsLater () {
		var play = Play.Level (1, 1, 1);
		play.Do ("ObjectiveDialogScript.OkButtonClicked", "OpenBarrier.openGates");
		Assert.True (Play.Object ("Gate1").GetComponent<Animator> ().enabled && Play.Object ("Gate2").GetComponent<Animator> ().enabled);
		// The sound stops 3 seconds after openGates: at 2.9 seconds (145 frames) it is still
		// playing, and at 3.1 seconds it has stopped.
		play.Do ("wait 2.9");
		Assert.True (Play.Object ("TrainSound").GetComponent<AudioSource> ().isPlaying);
		play.Do ("wait 0.2");
		Assert.False (Play.Object ("TrainSound").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void PatchTweensThroughITween () {
		var play = Play.Level (2, 1, 1);
		var patch = Play.Object ("Patch").transform;
		play.Do ("ObjectiveDialogScript.OkButtonClicked", "wait 1", "PatchControllerScript.RotateClockWise");
		// The iTween stub sets the end angle at once, so the patch is already at -60 on y with its
		// position untouched.
		Assert.Equal ((new Vector3 (), -60f), (patch.position, patch.rotation.eulerAngles.y));
		play.Do ("PatchControllerScript.RotateAntiClockWise");
		Assert.Equal (0, patch.rotation.eulerAngles.y);
	}

	[Fact]
	public void SteeringWheelFollowsTheBusWheel () {
		Play.Level (1, 1, 1);
		// BusWheel carries a 25 degree z turn from Scenes, so equality shows that the rotation was
		// copied and is not merely the default.
		Assert.Equal (Play.Object ("BusWheel").transform.rotation, Play.Object ("SteeringWheel").transform.localRotation);
	}
}
