// The example host's upgrade shop and premium shop scenes.
using UnityEngine;

public static partial class Scenes {
	static void ShopScene() {
		MainCamera(0, 0, -10);
	}

	static void CashShopScene() {
		MainCamera(0, 0, -10);
	}
}
