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
}
