/*
 * Checks the example's in-app purchase flow. Each test clears Purchaser's static store fields by
 * reflection, starts a fresh Play and presses play to set the store up, then sends purchase
 * commands and checks the printed log and PlayerPrefs. UnityPurchasing.answersPaid is static, so
 * it is set only around a paid buy and cleared in finally, which keeps later tests unpaid even
 * when an assertion throws.
 */
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests {

	// as in a new process: Purchaser's store is not yet set up
	static void ForgetStore () {
		foreach (var name in new [] { "m_StoreController", "m_StoreExtensionProvider" }) {
			typeof (Purchaser).GetField (name, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}
	}

	static Play Start () {
		ForgetStore ();
		var play = new Play ("PlayerPrefs.SetInt SelectedMode 1");
		// Pressing play is the step that sets up the store here, so the test stops early if set-up
		// did not report success.
		Assert.Contains ("OnInitialized: PASS", play.Do ("MainMenuScript.PlayButtonClicked"));
		return play;
	}

	[Fact]
	public void UnpaidBuyUnlocksNothingAndOnlyAPaidUnlockAllUnlocksEveryLevel () {
		var play = Start ();
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'com.example.heavy.mountain.bus.simulator.unlockall'", play.Do ("Purchaser.BuyNonConsumable"));
		// An unpaid answer must leave both the unlock-all flag and mode 1's unlocked count at
		// zero.
		Assert.Equal ((0, 0), (PlayerPrefs.GetInt ("InAppDone"), PlayerPrefs.GetInt ("totalLevels1")));
		UnityPurchasing.answersPaid = true;
		try {
			Assert.Contains ("ProcessPurchase: PASS", play.Do ("Purchaser.BuyNonConsumable"));
		} finally {
			UnityPurchasing.answersPaid = false;
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("InAppDone"));
		foreach (var mode in new [] { "1", "2" }) {
			// Hiding and reshowing the panel after switching mode makes the locks checked below
			// those shown for that mode.
			play.Do ("PlayerPrefs.SetInt SelectedMode " + mode, "LevelselectionPanel.SetActive false", "LevelselectionPanel.SetActive true");
			for (int i = 1; i <= 10; i++) {
				Assert.False (Play.Object ("Lock" + i).activeSelf);
			}
		}
	}

	[Theory]
	[InlineData ("Purchaser.BuyConsumable", "'consumable'")]
	[InlineData ("Purchaser.BuySubscription", "'subscription'")]
	public void PaidConsumableOrSubscriptionUnlocksNothing (string buy, string product) {
		var play = Start ();
		UnityPurchasing.answersPaid = true;
		try {
			Assert.Contains ("ProcessPurchase: PASS. Product: " + product, play.Do (buy));
		} finally {
			UnityPurchasing.answersPaid = false;
		}
		// All three values stay zero: neither product kind unlocks anything in either mode.
		Assert.Equal ((0, 0, 0), (PlayerPrefs.GetInt ("InAppDone"), PlayerPrefs.GetInt ("totalLevels1"), PlayerPrefs.GetInt ("totalLevels2")));
	}

	[Fact]
	public void RestoreIsNotSupportedHereAndNothingWorksBeforeSetUp () {
		var play = Start ();
		Assert.Contains ("RestorePurchases FAIL. Not supported on this platform.", play.Do ("Purchaser.RestorePurchases"));
		// Clearing the store again after start shows both commands refuse to act before set-up.
		ForgetStore ();
		Assert.Contains ("BuyProductID FAIL. Not initialized.", play.Do ("Purchaser.BuyNonConsumable"));
		Assert.Contains ("RestorePurchases FAIL. Not initialized.", play.Do ("Purchaser.RestorePurchases"));
	}
}
