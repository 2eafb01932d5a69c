// The example host's upgrade shop and premium shop scenes.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the upgrade shop and the premium shop. In the upgrade shop, each of the two
	/// ShopUpgrade boxes shares one description controller, gold text, cost text and node template.
	/// The template is removed from the scene before use, so only its clones appear.
	/// </summary>
	static void ShopScene() {
		MainCamera(0, 0, -10);
		GameObject node = Box("nodeTemplate", null, 0, 0, 0, 0);
		ShopUpgradeNode nodeTemplate = node.AddComponent<ShopUpgradeNode>();
		// The template is taken out of the scene at once, so its ShopUpgradeNode never wakes
		// itself.
		Engine.MakeTemplate(node);
		GameObject desc = new GameObject("descControl");
		DescriptionController dc = desc.AddComponent<DescriptionController>();
		dc.descriptionName = Text("descriptionName", null, 2, 1, 0, "");
		dc.descriptionText = Text("descriptionText", null, 2, 0, 0, "");
		dc.descriptionPlane = Box("descriptionPlane", null, 2, 0, 1, 0);
		GameObject buy = Box("upgradeButton", null, 2, -1, 0, 1);
		dc.upgradeButton = buy.AddComponent<UpgradeButton>();
		dc.upgradeButton.descControl = dc;
		Text("TextMesh", buy.transform, 0, 0, -0.1f, "Upgrade");
		TextMesh goldTM = Text("goldTM", null, 3, 3, 0, "");
		TextMesh costTM = Text("costTM", null, 2, -2, 0, "");
		string[] names = { "Control", "Spin" };
		string[] descriptions = { "Slows the shot meter", "Lets the ball curl more" };
		// The upgrades sit at y 2 and y 0, and each is given 10 nodes in a space of 5 with padding
		// 1.
		for (int i = 0; i < 2; i++) {
			ShopUpgrade su = Box(names[i], null, -6, 2 - 2 * i, 0, 1).AddComponent<ShopUpgrade>();
			su.totalSpace = 5;
			su.padding = 1;
			su.nodeNum = 10;
			su.nodeTemplate = nodeTemplate;
			su.description = descriptions[i];
			su.descControl = dc;
			su.goldTM = goldTM;
			su.costTM = costTM;
		}
		GameObject exit = Box("ShopExitToMain", null, -5, -3, 0, 1);
		exit.AddComponent<SceneFade>();
		exit.AddComponent<ShopExitToMain>();
		Box("GoToCashShop", null, 5, -3, 0, 1).AddComponent<GoToCashShop>();
	}

	static void CashShopScene() {
		Camera cam = MainCamera(0, 0, -10);
		GameObject shop = new GameObject("CashShopController");
		shop.AddComponent<SceneFade>();
		CashShopController cs = shop.AddComponent<CashShopController>();
		string[] offers = { "No ads", "Premium", "Everything" };
		cs.panes = new PaneController[3];
		for (int i = 0; i < 3; i++) {
			// The panes sit at x -3, 0 and 3, each numbered by its index and labelled with its
			// offer.
			cs.panes[i] = Box("panes" + i, null, 3 * i - 3, 0, 0, 1).AddComponent<PaneController>();
			cs.panes[i].num = i;
			Text("TextMesh", cs.panes[i].transform, 0, 0, -0.1f, offers[i]);
		}
		// The overlay is parented to the camera, one unit behind it in local z.
		cs.overlay = Box("overlay", cam.transform, 0, 0, -1, 0);
		cs.overlayTM = Text("overlayTM", cs.overlay.transform, 0, 0, 0, "");
		Box("GoBackFromCashShop", null, 0, -3, 0, 1).AddComponent<GoBackFromCashShop>();
	}
}
