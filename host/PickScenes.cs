// The example host's nation pick and championship scenes. Panels wait off screen at x = 15; overlays
// and buttons are shown at a negative local z and hidden at a positive one.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the nation pick screen and the championship screen. In the championship screen the
	/// group table, next-match panel and ladder start at x = 15. The ladder's rows of ChampNodes
	/// are created by Nodes and then joined pairwise by Link, from quarter-finals up to the single
	/// champion node.
	/// </summary>
	static void CountryPickScene() {
		MainCamera(0, 0, -10);
		GameObject pick = new GameObject("NationPickController");
		Obj("SceneFade", pick.transform, 0, 0, 0).AddComponent<SceneFade>();
		NationPickController npc = pick.AddComponent<NationPickController>();
		npc.nodes = new NationPickNode[16];
		for (int i = 0; i < 16; i++)
			npc.nodes[i] = Box("nodes" + i, null, -4.5f + i % 4 * 1.5f, 2.5f - i / 4 * 1.5f, 0, 1).AddComponent<NationPickNode>();
		npc.pulser = Box("pulser", null, 0, 0, -0.5f, 0).AddComponent<Pulser>();
		// The material is read from a Box's shared material, so it is the very material that box
		// renders with.
		npc.uniformMaterial = Box("uniformMaterial", null, 4, 0, 0, 0).renderer.sharedMaterial;
		npc.nameMesh = Text("nameMesh", null, 4, -2, 0, "");
		npc.title = Text("title", null, 0, 4, 0, "Choose your nation");
		npc.modeTitle = Text("modeTitle", null, -4, 4, 0, "Free Mode");
		Transform back = Button<NationPickButton>("BackAction", null, -4, -4, 0).transform;
		// At z -0.1 the label sits just in front of its button's face.
		npc.backText = Text("backText", back, 0, 0, -0.1f, "Back");
		npc.continueButton = Button<NationPickButton>("ContinueAction", null, 4, -4, 0).transform;
		npc.continueText = Text("continueText", npc.continueButton, 0, 0, -0.1f, "Next");
		npc.premiumShopButton = Box("premiumShopButton", null, 4, 4, 0, 1);
		npc.premiumShopButton.AddComponent<GoToCashShop>();
		Box("PickNationButton", Obj("PickNationParent", null, 0, -3, 0).transform, 0, 0, 0, 1).AddComponent<PickNationButton>();
	}

	static void ChampionshipScene() {
		Camera cam = MainCamera(0, 0, -10);
		// The indicator rides on the ladder panel and starts before the controller moves it.
		Transform ladder = Obj("ladderTransform", null, 15, 0, 0).transform;
		Pulser indicator = Box("playerNationIndicator", ladder, 0, 0, -0.5f, 0).AddComponent<Pulser>();
		GameObject champ = new GameObject("ChampScreenController");
		champ.AddComponent<SceneFade>();
		ChampScreenController csc = champ.AddComponent<ChampScreenController>();
		csc.clickSound = champ.AddComponent<AudioSource>();
		csc.mainCam = cam;
		csc.ladderTransform = ladder;
		csc.playerNationIndicator = indicator;
		csc.stageTextMesh = Text("stageTextMesh", null, 0, 4, 0, "");
		// The shadow copy sits 0.05 right, 0.05 down and 0.1 behind the stage text.
		csc.stageTextMeshShadow = Text("stageTextMeshShadow", null, 0.05f, 3.95f, 0.1f, "");

		Transform group = csc.groupTransform = Obj("groupTransform", null, 15, 0, 0).transform;
		csc.groupTextMesh = Text("groupTextMesh", group, 0, 3, 0, "");
		csc.groupSplashes = new ChampNationSplash[4];
		csc.groupScoreMeshes = new TextMesh[4];
		// The four rows of the group table run from y 2 down to y -1, each score on the same row
		// as its splash.
		for (int i = 0; i < 4; i++) {
			csc.groupSplashes[i] = Splash("groupSplashes" + i, group, -1, 2 - i);
			csc.groupScoreMeshes[i] = Text("groupScoreMeshes" + i, group, 3, 2 - i, 0, "");
		}

		Transform next = csc.nextMatchTransform = Obj("nextMatchTransform", null, 15, 0, 0).transform;
		csc.currentMatchSplashes = new ChampNationSplash[] { Splash("currentMatchSplashes0", next, -3, 0), Splash("currentMatchSplashes1", next, 3, 0) };
		csc.playerScore = Text("playerScore", next, -3, -2, 0, "0");
		csc.opponentScore = Text("opponentScore", next, 3, -2, 0, "0");

		csc.ladderPhaseTextMesh = Text("ladderPhaseTextMesh", ladder, 0, 4, 0, "");
		// The rows climb the ladder: 8 nodes at y -3, 4 at y -1, 2 at y 1, and the champion node
		// at y 3.
		csc.qNodes = Nodes("qNodes", ladder, 8, -3);
		csc.sNodes = Nodes("sNodes", ladder, 4, -1);
		csc.fNodes = Nodes("fNodes", ladder, 2, 1);
		csc.cNode = Box("cNode", ladder, 0, 3, 0, 0).AddComponent<ChampNode>();
		// Each call needs twice as many children as parents, in adjacent pairs. The 8 quarter
		// nodes feed the 4 semi nodes, and so on.
		Link(csc.qNodes, csc.sNodes);
		Link(csc.sNodes, csc.fNodes);
		Link(csc.fNodes, new ChampNode[] { csc.cNode });

		csc.initOverlay = Box("initOverlay", null, 0, 0, -1, 1).transform;
		Text("initOverlayTM0", csc.initOverlay, 0, 1, -0.1f, "Group stage!");
		Text("initOverlayTM1", csc.initOverlay, 0, -1, -0.1f, "");
		csc.eliminatedOverlay = Box("eliminatedOverlay", null, 0, 0, 2, 0).transform;
		csc.backToMainConfirmation = Box("backToMainConfirmation", null, 0, 0, 2, 0).transform;
		Button<ChampButton>("SaveAndExitAction", csc.backToMainConfirmation, -1, 0, 0);
		Button<ChampButton>("ExitAction", csc.backToMainConfirmation, 1, 0, 0);
		csc.continueButton = Button<ChampButton>("ContinueAction", null, 4, -4, -1).transform;
		Button<ChampButton>("ToggleBackToMain", null, -4, -4, -1);
		csc.phaseDisplay = Text("phaseDisplay", null, 0, 3, -1, "").gameObject.AddComponent<CurrPhaseDisplay>();

		GameObject win = Obj("winSplash", null, 0, 0, 3);
		csc.winSplash = win.AddComponent<WinnerSplash>();
		csc.winSplash.trophy = Box("trophy", win.transform, 0, 1, 0, 0);
		csc.winSplash.particles = Obj("particles", win.transform, 0, 0, 0).AddComponent<ParticleSystem>();
		Text("tms0", win.transform, 0, 3, 0, "Congratulations!");
		Text("tms1", win.transform, 0, -3, 0, "You are the champion");
		csc.winSplashSphere = Box("winSplashSphere", win.transform, 0, -1, 0, 0);

		// With size 0 this box has no collider, so it cannot be pressed.
		Box("GoButton", null, 0, -9, -1, 0);
		new GameObject("MenuGUI").AddComponent<MenuGUI>();
		Box("AdvancePhase", null, 6, 4, -1, 1).AddComponent<AdvancePhase>();
	}

	/// <summary>
	/// A nation splash whose own TextMesh shows the name, with the flag in a child.
	/// </summary>
	static ChampNationSplash Splash(string name, Transform parent, float x, float y) {
		// The splash is added to the TextMesh's own object, and that mesh is its only entry in
		// tms.
		TextMesh tm = Text(name, parent, x, y, 0, "");
		ChampNationSplash splash = tm.gameObject.AddComponent<ChampNationSplash>();
		splash.tms = new TextMesh[] { tm };
		splash.ren = Box("ren", tm.transform, -1, 0, 0, 0).GetComponent<MeshRenderer>();
		return splash;
	}

	/// <summary>
	/// A row of ladder nodes; the nodes above centre themselves over their children as they wake.
	/// </summary>
	static ChampNode[] Nodes(string name, Transform ladder, int count, float y) {
		ChampNode[] nodes = new ChampNode[count];
		for (int i = 0; i < count; i++) {
			// Nodes are spaced 2 apart and centred on x = 0. A count of 8 gives -7, -5 ... 7, and
			// a count of 2 gives -1 and 1.
			nodes[i] = Box(name + i, ladder, (i - (count - 1) / 2f) * 2, y, 0, 0).AddComponent<ChampNode>();
			// Every node starts with an empty child list, so the bottom row keeps one while Link
			// gives the upper rows their pairs.
			nodes[i].childrenNode = new ChampNode[0];
		}
		return nodes;
	}

	static void Link(ChampNode[] children, ChampNode[] parents) {
		for (int i = 0; i < children.Length; i++) {
			// Both members of a pair write the same two-element array into their parent, so the
			// second write changes nothing.
			children[i].parentNode = parents[i / 2];
			parents[i / 2].childrenNode = new ChampNode[] { children[i - i % 2], children[i - i % 2 + 1] };
		}
	}
}
