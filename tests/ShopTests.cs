using UnityEngine;
using Xunit;

public class ShopTests {
	public ShopTests() {
		Session.Fresh();
	}

	static string Paint(string node) {
		return Session.Named(node).renderer.sharedMaterial.name;
	}

	[Fact]
	public void BuyingControlPaysPaintsTheNextNodeAndRaisesTheLevel() {
		string shown = Session.Run("ShopScene", "wait 1.5", "click Control", "show");
		Assert.Contains("goldTM: 1000", shown);
		Assert.Contains("descriptionText: Slows the shot meter", shown);
		Assert.Contains("costTM: Cost: 1000 G", shown);
		Assert.Equal("SolidRed", Paint("Upgrade 0"));
		shown = Session.Continue("click upgradeButton", "show");
		Assert.Contains("goldTM: 0", shown);
		Assert.Contains("costTM: Cost: 1500 G", shown);
		Assert.Equal(1, Global.player.upgradeControlLevel);
		Assert.Equal("SolidGreen", Paint("Upgrade 0"));
		Assert.Equal("SolidRed", Paint("Upgrade 1"));
	}

	[Fact]
	public void WithTooLittleMoneyTheBuyButtonIsHiddenAndNothingIsTaken() {
		Global.player.moneys = 999;
		string shown = Session.Run("ShopScene", "wait 1.5", "click Spin", "click upgradeButton", "show");
		Assert.Contains("no target upgradeButton", shown);
		Assert.Contains("goldTM: 999", shown);
		Assert.Equal(0, Global.player.upgradeSpinningLevel);
	}

	[Fact]
	public void LeavingThroughShopExitToMainSavesTheMoneyAndLevels() {
		Global.player.moneys = 1200;
		Assert.Contains("scene MainMenu", Session.Run("ShopScene", "wait 1.5", "click Spin", "click upgradeButton",
			"click ShopExitToMain", "wait 1.5"));
		string shown = Session.Restart("ShopScene", "wait 1.5", "click Spin", "show");
		Assert.Contains("goldTM: 200", shown);
		Assert.Contains("costTM: Cost: 1500 G", shown);
	}

	[Fact]
	public void BoughtLevelsSlowTheShotMeterAndWidenTheCurlCap() {
		Global.player.moneys = 2000;
		Session.Run("ShopScene", "wait 1.5", "click Control", "click upgradeButton", "click Spin", "click upgradeButton");
		ShotSuccessController meter = new GameObject().AddComponent<ShotSuccessController>();
		meter.ChangeSpeed(1);
		Assert.Equal(2 / (1 / 15f + 1), meter.speed, 4);
		Session.Named("Main Camera").transform.parent = new GameObject().transform;
		GameObject handle = new GameObject();
		handle.AddComponent<MeshRenderer>();
		ShotSettingsAngle curl = handle.AddComponent<ShotSettingsAngle>();
		Session.Continue("wait 0.1");
		Assert.Equal(18.5f, curl.angleCap, 4);
	}

	[Fact]
	public void EnteringThePremiumShopShowsThenHidesTheProductOverlay() {
		Assert.Contains("overlayTM: Retrieving product info", Session.Run("CashShopScene", "wait 0.5", "show"));
		Assert.DoesNotContain("overlayTM", Session.Continue("wait 1", "show"));
	}

	[Fact]
	public void APaneClickContactsTheStoreAndTheUnpaidAnswerChangesNothing() {
		string shown = Session.Run("CashShopScene", "wait 1.5", "click panes2", "show");
		Assert.Contains("overlayTM: Contacting AppStore", shown);
		shown = Session.Continue("wait 1.5", "show");
		Assert.DoesNotContain("overlayTM", shown);
		Assert.Contains("TextMesh: Everything", shown);
		Assert.Equal(0, Global.cashStatus);
		Assert.Equal(0, PlayerPrefs.GetInt("CashShopStatus"));
	}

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
		Assert.EndsWith("scene MainMenu\n", Session.Continue("click GoBackFromCashShop", "wait 1.5"));
	}

	[Fact]
	public void TransactionSuccesfulGivesStatusThreeForBothItemsOrItemTwoAndSavesIt() {
		Session.Run("CashShopScene", "wait 1.5");
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "0");
		Assert.Equal(1, Global.cashStatus);
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "1");
		Assert.Equal(3, Global.cashStatus);
		Assert.Equal("scene CashShopScene\nscene CashShopScene\n", Session.Restart("CashShopScene", "wait 1.5", "show"));

		Session.Fresh();
		Session.Run("CashShopScene", "wait 1.5");
		Session.Named("CashShopController").SendMessage("TransactionSuccesful", "2");
		Assert.Equal(3, PlayerPrefs.GetInt("CashShopStatus"));
	}
}
