// The example host's nation pick and championship scenes.
using UnityEngine;

public static partial class Scenes {
	static void CountryPickScene() {
		MainCamera(0, 0, -10);
	}

	static void ChampionshipScene() {
		MainCamera(0, 0, -10);
	}
}
