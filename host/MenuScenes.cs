// The example host's menu scenes: the main menu, help and about.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the main menu, the help pages and the about page. The main menu holds three button
	/// groups created off screen, each entry a parent carrying its MMButton and a child Box that
	/// gives it a collider. A press on the parent counts because a child's collider is enough for a
	/// press.
	/// </summary>
	static void MainMenu() {
		MainCamera(0, 0, -10);
		GameObject menu = new GameObject("MMController");
		menu.AddComponent<SceneFade>();
		MMController mm = menu.AddComponent<MMController>();
		mm.clickSound = menu.AddComponent<AudioSource>();
		mm.mainBar = Box("mainBar", null, 0, 2, 0, 0);
		mm.circle = Box("circle", null, -3, 2, 0, 0);
		mm.ball = Box("ball", null, -3, 2, -0.5f, 0);
		mm.ball.AddComponent<SpinForever>();
		mm.plane = Box("plane", null, 0, 0, 5, 0);
		mm.plane.AddComponent<AnimatedTextureExtendedUV>();
		mm.stadion = Box("stadion", null, 0, -2, 8, 0);
		mm.stadion.AddComponent<StadiumWobble>();
		mm.title = Text("title", null, 0, 3, 0, "");
		// Entry names repeat across groups, such as BackAction and PremiumAction. A press by name
		// reaches whichever matching object with an active collider is found first.
		mm.main = Group("FreeAction", "ChampAction", "ShopAction", "AboutAction", "PremiumAction");
		mm.freeMode = Group("FreeKickAction", "PenaltyKickAction", "BackAction");
		mm.champMode = Group("NewChampAction", "LoadChampAction", "HelpAction", "PremiumAction", "BackAction");
		new GameObject("TouchController").AddComponent<TouchController>();
		new GameObject("MessageReceiver").AddComponent<MessageReceiver>();
	}

	/// <summary>
	/// A menu group waiting off screen to the right; each entry's child holds its renderer and
	/// collider.
	/// </summary>
	static GameObject[] Group(params string[] methods) {
		GameObject[] group = new GameObject[methods.Length];
		for (int i = 0; i < methods.Length; i++) {
			// The entries stack one unit apart from y = 1 down, so a five-entry group spans y 1 to
			// -3.
			group[i] = Obj(methods[i], null, 20, 1 - i, 0);
			group[i].AddComponent<MMButton>().methodName = methods[i];
			Box(methods[i], group[i].transform, 0, 0, 0, 1);
		}
		return group;
	}

	static void HelpScene() {
		MainCamera(0, 0, -10);
		GameObject help = new GameObject("HelpController");
		help.AddComponent<SceneFade>();
		HelpController hc = help.AddComponent<HelpController>();
		hc.panes = new Transform[3];
		for (int i = 0; i < 3; i++)
			hc.panes[i] = Box("panes" + i, null, 0, 0, i == 0 ? -1 : 1, 0).transform;
		hc.tm = Text("tm", null, 0, -3, 0, "");
		Button<HelpButton>("NextPageAction", null, 3, -3, 0);
		Button<HelpButton>("BackToMainAction", null, -3, -3, 0);
	}

	static void AboutScene() {
		MainCamera(0, 0, -10);
		GameObject about = Box("AboutButton", null, 0, 0, 0, 1);
		about.AddComponent<SceneFade>();
		about.AddComponent<AboutButton>();
		// MainMenu matches a name registered in the scene list.
		Box("SceneLoadButton", null, 0, -3, 0, 1).AddComponent<SceneLoadButton>().sceneToLoad = "MainMenu";
	}
}
