// The example host's game scene, and the test scene for the keeper test scripts.
using UnityEngine;

public static partial class Scenes {
	static void GameScene() {
		MainCamera(0, 0, -10);
	}

	static void TestScene() {
		MainCamera(0, 0, -10);
	}
}
