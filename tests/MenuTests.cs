/*
 * Tests the main menu. Each test builds it with new Play, sometimes with PlayerPrefs commands,
 * then drives its buttons and checks panels, PlayerPrefs, the camera and the logged lines that Do
 * returns.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void MainMenuStartCountsItselfAndHidesTheDialogs () {
		var play = new Play ();
		Assert.Equal (2, PlayerPrefs.GetInt ("ShowRateDialog"));
		Assert.False (Play.Object ("RateUsDialogue").activeSelf);
		Assert.False (Play.Object ("ExitDialogue").activeSelf);
		Assert.Contains ("Unity Ads initialised", play.Do ());
	}

	[Theory]
	[InlineData (2, 0, true)]
	[InlineData (3, 0, false)]
	[InlineData (2, 1, false)]
	public void RateDialogShowsOnEveryThirdStartUnlessRated (int counted, int rated, bool shown) {
		// The data expects the dialog when the counter is 2 and the game is unrated, and no dialog
		// when the counter is 3 or AlreadyRated is 1.
		new Play ("PlayerPrefs.SetInt ShowRateDialog " + counted, "PlayerPrefs.SetInt AlreadyRated " + rated);
		Assert.Equal (shown, Play.Object ("RateUsDialogue").activeSelf);
	}

	[Fact]
	public void MenuButtons () {
		var play = new Play ();
		play.Do ("MainMenuScript.PlayButtonClicked");
		Assert.True (Play.Object ("BusselectionPanel").activeSelf);
		Assert.False (Play.Object ("MainMenuPanel").activeSelf);
		play.Do ("MainMenuScript.RateButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.True (Play.Object ("RateUsDialogue").activeSelf);
		play.Do ("MainMenuScript.LaterButtonClicked");
		Assert.False (Play.Object ("RateUsDialogue").activeSelf);
		// Rating then liking opens a store details link and closes the dialog; More opens a
		// publisher search.
		Assert.Contains ("OpenURL: market://details?id=", play.Do ("MainMenuScript.RateButtonClicked", "MainMenuScript.likeItClicked"));
		Assert.False (Play.Object ("RateUsDialogue").activeSelf);
		Assert.Contains ("OpenURL: market://search?q=pub:", play.Do ("MainMenuScript.MoreButtonClicked"));
	}

	[Fact]
	public void EscapeShowsAnAdAndTheExitDialog () {
		var play = new Play ();
		// The key command holds Escape for one frame only.
		Assert.Contains ("Unity Ads: showing an ad", play.Do ("key Escape"));
		Assert.True (Play.Object ("ExitDialogue").activeSelf);
		play.Do ("MainMenuScript.noButtonClicked");
		Assert.False (Play.Object ("ExitDialogue").activeSelf);
		// Choosing yes on the exit dialog sets Engine.quit, which stops the command loop in Main.
		play.Do ("key Escape", "MainMenuScript.yesButtonCliekd");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CameraWrapsBothWaysAndGlidesToTheChosenBus () {
		var play = new Play ();
		// The bus index wraps: left from bus 1 goes to 6, and right from 6 goes back to 1.
		play.Do ("MoveCamera.LeftBtnmoveclick");
		Assert.Equal (6, MoveCamera.away);
		play.Do ("MoveCamera.RightBtnmoveclick");
		Assert.Equal (1, MoveCamera.away);
		play.Do ("MoveCamera.RightBtnmoveclick", "wait 1");
		Vector3 camera = Play.Object ("Main Camera").transform.position, bus = Play.Object ("Bus2").transform.position;
		// After 50 frames the camera rests at Bus2's (30, 0, 10) plus (13, 3, 5), which is (43, 3,
		// 15).
		Assert.Equal ((bus.x + 13, 3f, bus.z + 5), (MathF.Round (camera.x, 3), camera.y, MathF.Round (camera.z, 3)));
		var facing = Play.Object ("Main Camera").transform.rotation.eulerAngles;
		// The stub's LookAt from there gives a yaw of atan2(-13, -5) ≈ -111.04 degrees and a pitch
		// of atan2(3, √194) ≈ 12.16 degrees.
		Assert.Equal (Math.Atan2 (-13, -5) * 180 / Math.PI, facing.y, 3);
		Assert.Equal (Math.Atan2 (3, Math.Sqrt (13 * 13 + 5 * 5)) * 180 / Math.PI, facing.x, 3);
	}

	[Fact]
	public void LevelSelectionUnlocksByTotalLevelsOfTheMode () {
		// Only the selected mode's count applies: with totalLevels2 at 3, locks 4 to 10 stay shown
		// and the 5 of mode 1 is ignored.
		var play = new Play ("PlayerPrefs.SetInt SelectedMode 2", "PlayerPrefs.SetInt totalLevels2 3", "PlayerPrefs.SetInt totalLevels1 5");
		// No script is named LevelselectionPanel, so Call reaches the inactive panel object by its
		// name and runs SetActive on it.
		play.Do ("MainMenuScript.PlayButtonClicked", "LevelselectionPanel.SetActive true");
		for (int i = 1; i <= 10; i++) {
			Assert.Equal (i > 3, Play.Object ("Lock" + i).activeSelf);
		}
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("Unity Ads: showing an ad", play.Do ("LevelSelectionScript.BackButtonClicked"));
		Assert.False (Play.Object ("LevelselectionPanel").activeSelf);
		Assert.True (Play.Object ("BusselectionPanel").activeSelf);
	}

	[Theory]
	[InlineData (1, "Level1")]
	[InlineData (2, "ImpossibleLevel1")]
	public void LevelButtonLoadsTheSceneOfTheMode (int mode, string scene) {
		var play = new Play ("PlayerPrefs.SetInt SelectedMode " + mode);
		// Button index 0 stands for level 1.
		play.Do ("MainMenuScript.PlayButtonClicked", "LevelselectionPanel.SetActive true", "LevelSelectionScript.LevelButtonClicked 0");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelValue"));
		Assert.True (Play.Object ("PleaseWait").activeSelf);
		// The interstitial shows within 1.6 seconds, yet the scene has not changed until about 2
		// seconds have passed.
		Assert.Contains ("AdMob: showing an interstitial", play.Do ("wait 1.6"));
		Assert.Equal ("MainMenu", Engine.scene);
		play.Do ("wait 0.4");
		Assert.Equal (scene, Engine.scene);
	}
}
