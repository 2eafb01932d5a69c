/*
 * Drives the upgrade shop and the premium shop through Session's typed commands. It then checks
 * the printed text, the materials on the upgrade nodes and the global player and cash state.
 * Session.Continue stays in the loaded scene, while Session.Restart runs a separate process on the
 * same prefs file, so anything that process shows must have been saved.
 */
using UnityEngine;
using Xunit;

public class ShopTests {
	public ShopTests() {
		Session.Fresh();
	}

	/// <summary>
	/// Reads the material on a named upgrade node: SolidGreen marks a bought level and SolidRed the
	/// next level on offer.
	/// </summary>
	static string Paint(string node) {
		return Session.Named(node).renderer.sharedMaterial.name;
	}

	[Fact]
	public void BuyingBeforeAChoiceHidesTheButtonAndBuyingControlPaysPaintsTheNextNodeAndRaisesTheLevel() {
		// Clicking buy before choosing an upgrade shows no button text and leaves the gold at
		// 1000.
		string shown = Session.Run("ShopScene", "wait 1.5", "click upgradeButton", "show");
		Assert.DoesNotContain("TextMesh: Upgrade", shown);
		Assert.Contains("goldTM: 1000", shown);
		shown = Session.Continue("click Control", "show");
		Assert.Contains("goldTM: 1000", shown);
		Assert.Contains("TextMesh: Upgrade", shown);
		Assert.Contains("descriptionText: Slows the shot meter", shown);
		Assert.Contains("costTM: Cost: 1000 G", shown);
		Assert.Equal("SolidRed", Paint("Upgrade 0"));
		// Buying level 1 at 1000 G leaves 0 gold. The next level costs 1500, more than is left, so
		// the buy text is gone.
		shown = Session.Continue("click upgradeButton", "show");
		Assert.Contains("goldTM: 0", shown);
		Assert.Contains("costTM: Cost: 1500 G", shown);
		Assert.DoesNotContain("TextMesh: Upgrade", shown);
		Assert.Equal(1, Global.player.upgradeControlLevel);
		Assert.Equal("SolidGreen", Paint("Upgrade 0"));
		Assert.Equal("SolidRed", Paint("Upgrade 1"));
	}

	[Fact]
	public void WithTooLittleMoneyTheBuyButtonIsHiddenAndNothingIsTaken() {
		// 999 is one short of the 1000 cost, so the buy button is not there to click.
		Global.player.moneys = 999;
		string shown = Session.Run("ShopScene", "wait 1.5", "click Spin", "click upgradeButton", "show");
		Assert.Contains("no target upgradeButton", shown);
		Assert.Contains("goldTM: 999", shown);
		Assert.Equal(0, Global.player.upgradeSpinningLevel);
	}

	[Fact]
	public void LeavingThroughShopExitToMainSavesTheMoneyAndLevels() {
		// 1200 minus the 1000 Spin cost leaves 200, which the restarted process must read back.
		Global.player.moneys = 1200;
		Assert.Contains("scene MainMenu", Session.Run("ShopScene", "wait 1.5", "click Spin", "click upgradeButton",
			"click ShopExitToMain", "wait 1.5"));
		string shown = Session.Restart("ShopScene", "wait 1.5", "click Spin", "show");
		Assert.Contains("goldTM: 200", shown);
		Assert.Contains("costTM: Cost: 1500 G", shown);
	}

	[Fact]
	public void BoughtLevelsSlowTheShotMeterAndWidenTheCurlCap() {
		// 2000 buys one level each of Control and Spin at 1000 apiece.
		Global.player.moneys = 2000;
		Session.Run("ShopScene", "wait 1.5", "click Control", "click upgradeButton", "click Spin", "click upgradeButton");
		Session.Run("GameScene", "wait 1.5", "click KickAction");
		GameController gc = Session.Find<GameController>();
		Assert.Equal(18.5f, gc.shotSett.angleIndicator.angleCap, 4);
		float difficulty = 1 + Mathf.Abs(gc.wind.GetWindMods().y);
		// This is the expected meter speed. When GetWindMods().y is 0, difficulty is 1 and the
		// speed is 1 × 3 / 2 × 2 / (16/15) = 2.8125.
		Assert.Equal(difficulty * 3 / 2 * 2 / (1 / 15f + 1), gc.shotSuccess.speed, 3);
	}

	[Fact]
	public void EnteringThePremiumShopShowsThenHidesTheProductOverlay() {
		// Half a second in, the overlay sits at positive z and shows the retrieving text. One
		// second later it has moved to negative z.
		Assert.Contains("overlayTM: Retrieving product info", Session.Run("CashShopScene", "wait 0.5", "show"));
		Transform overlay = Session.Find<CashShopController>().overlay.transform;
		Assert.True(overlay.localPosition.z > 0);
		Session.Continue("wait 1");
		Assert.True(overlay.localPosition.z < 0);
	}

	[Fact]
	public void APaneClickContactsTheStoreAndAfterTheUnpaidAnswerEveryPaneIsStillOffered() {
		// A pane click brings the overlay back with the store text. After the answer it moves away
		// again, and since nothing was paid, all three offers remain.
		string shown = Session.Run("CashShopScene", "wait 1.5", "click panes2", "show");
		Assert.Contains("overlayTM: Contacting AppStore", shown);
		Transform overlay = Session.Find<CashShopController>().overlay.transform;
		Assert.True(overlay.localPosition.z > 0);
		shown = Session.Continue("wait 1.5", "show");
		Assert.True(overlay.localPosition.z < 0);
		foreach (string offer in new[] { "No ads", "Premium", "Everything" })
			Assert.Contains("TextMesh: " + offer, shown);
	}

	/// <summary>
	/// Each row gives the one offer still shown. Status 1 keeps Premium and turns ads off, status 2
	/// keeps No ads and leaves ads on, and status 3 keeps none and turns ads off.
	/// </summary>
	[Theory]
	[InlineData(1, "Premium", false)]
	[InlineData(2, "No ads", true)]
	[InlineData(3, null, false)]
	public void ASavedStatusHidesThePanesItOwns(int status, string left, bool ads) {
		Global.cashStatus = status;
		AdBinding.adsEnabled = true;
		string shown = Session.Run("CashShopScene", "wait 1.5", "show");
		string[] offers = { "No ads", "Premium", "Everything" };
		foreach (string offer in offers)
			Assert.Equal(offer == left, shown.Contains("TextMesh: " + offer));
		Assert.Equal(ads, AdBinding.adsEnabled);
	}

	[Fact]
	public void GoToCashShopOpensThePremiumShopAndGoBackFromCashShopTheMainMenu() {
		string shown = Session.Run("ShopScene", "wait 1.5", "click GoToCashShop", "wait 1.5", "show");
		Assert.Contains("scene CashShopScene", shown);
		// The output must end with the main menu scene line.
		Assert.EndsWith("scene MainMenu\n", Session.Continue("click GoBackFromCashShop", "wait 1.5"));
	}

	[Fact]
	public void TransactionSuccesfulGivesStatusThreeForBothItemsOrItemTwoAndTwoForItemOneAlone() {
		// Item 0 alone gives status 1, and item 1 on top of it gives 3. The restarted process then
		// shows no offers, so the status was saved.
		Session.Run("CashShopScene", "wait 1.5");
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "0");
		Assert.Equal(1, Global.cashStatus);
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "1");
		Assert.Equal(3, Global.cashStatus);
		Assert.DoesNotContain("TextMesh: ", Session.Restart("CashShopScene", "wait 1.5", "show"));

		Session.Fresh();
		Session.Run("CashShopScene", "wait 1.5");
		// Item 2 alone gives status 3, which is written to CashShopStatus.
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "2");
		Assert.Equal(3, PlayerPrefs.GetInt("CashShopStatus"));

		Session.Fresh();
		AdBinding.adsEnabled = true;
		Session.Run("CashShopScene", "wait 1.5");
		// Item 1 alone gives status 2: only No ads stays on offer and ads remain enabled.
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "1");
		string shown = Session.Continue("show");
		Assert.Equal(2, Global.cashStatus);
		Assert.Contains("TextMesh: No ads", shown);
		Assert.DoesNotContain("TextMesh: Premium", shown);
		Assert.DoesNotContain("TextMesh: Everything", shown);
		Assert.True(AdBinding.adsEnabled);
	}
}
