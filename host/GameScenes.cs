// The example host's game scene, and the test scene for the keeper test scripts. The goal stands at
// the origin, its line on z = 0, and the ball is shot toward +z.
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Builds the penalty game scene, or the small test scene, entirely in code out of the shared
	/// Obj, Box, Text and Button helpers. Each object is wired straight into the GameController's
	/// fields or into another component's fields. Physics layers keep the simulation ball, the real
	/// ball, the keeper and the camera-borne HUD apart. A scene load holds waking until the builder
	/// returns, so every field is filled before any Awake runs. The layer numbers here are the ones
	/// the IgnoreLayerCollision calls and the final Layer calls use.
	/// </summary>
	const int uiLayer = 5, simLayer = 8, keeperLayer = 9, ballLayer = 10;

	/// <summary>
	/// Box is called with size 0 so it adds no cube collider; a BoxCollider is then added with the
	/// full per-axis size. The position is local to the parent when one is given.
	/// </summary>
	static GameObject Area(string name, Transform parent, Vector3 position, Vector3 size, bool trigger) {
		GameObject go = Box(name, parent, position.x, position.y, position.z, 0);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Recursive, so the layer is set on t and every descendant that exists at the time of the
	/// call; children attached later keep their own layer.
	/// </summary>
	static void Layer(Transform t, int layer) {
		t.gameObject.layer = layer;
		foreach (Transform child in t)
			Layer(child, layer);
	}

	/// <summary>
	/// Takes name and length in alternating pairs. Each length must be a boxed float literal such
	/// as 1f, because the (float) unboxing cast throws InvalidCastException on a boxed int such as
	/// 1.
	/// </summary>
	static Animation Clips(GameObject go, params object[] clips) {
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2)
			a.AddClip(new AnimationClip((string)clips[i], (float)clips[i + 1]), (string)clips[i]);
		return a;
	}


	static void GameScene() {
		// The simulation ball on simLayer still hits default-layer colliders such as the field,
		// posts and fail areas. It passes through the real ball, the keeper and all UI objects,
		// and the real ball passes through UI colliders.
		Physics.IgnoreLayerCollision(simLayer, ballLayer);
		Physics.IgnoreLayerCollision(simLayer, keeperLayer);
		Physics.IgnoreLayerCollision(simLayer, uiLayer);
		Physics.IgnoreLayerCollision(ballLayer, uiLayer);
		GameObject game = new GameObject("GameController");
		game.AddComponent<SceneFade>();
		GameController gc = game.AddComponent<GameController>();
		gc.whistle = game.AddComponent<AudioSource>();
		gc.ballHitSound = game.AddComponent<AudioSource>();
		gc.ballDefendSound = game.AddComponent<AudioSource>();
		gc.ballGateSound = game.AddComponent<AudioSource>();
		gc.clickSound = game.AddComponent<AudioSource>();

		gc.camController = Box("camController", null, 4, 0, -13, 1).AddComponent<CameraRotationController>();
		gc.camController.anchor = Obj("anchor", null, 0, 1.5f, -14.5f).transform;
		gc.mainCam = MainCamera(0, 0, 0);
		gc.mainCam.name = "mainCam";
		// localPosition is zeroed after reparenting, so the camera sits exactly on the anchor
		// whatever MainCamera placed it at.
		Transform cam = gc.mainCam.transform;
		cam.parent = gc.camController.anchor;
		cam.localPosition = Vector3.zero;
		gc.camController.rotatedCamera = cam;
		// The replay camera hangs off its own anchor above the penalty spot. The offset (0.5, 0.5,
		// -2) puts it at world (0.5, 1.5, -13), just behind the shooter.
		gc.replayCam = Obj("replayCam", Obj("anchor", null, 0, 1, -11).transform, 0.5f, 0.5f, -2).AddComponent<Camera>();
		ReplayCam replay = gc.replayCam.gameObject.AddComponent<ReplayCam>();
		replay.gc = gc;
		replay.mainCam = gc.mainCam;
		replay.lookAtObject = Obj("lookAtObject", null, 0, 1, 0).transform;

		// The 200 x 1 x 200 solid box centred at y -0.5 puts its top face at y = 0, the ground.
		gc.fieldRenderer = Area("fieldRenderer", null, new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false).renderer;
		// Both spots keep the ball's spawn height: the penalty spot is 11 m out at z = -11, and
		// the free-kick area is 22 m out and scaled 8 x 4.
		gc.penaltyBallPoint = Obj("penaltyBallPoint", null, 0, 0.13f, -11).transform;
		gc.freeKickArea = Obj("freeKickArea", null, 0, 0.13f, -22).transform;
		gc.freeKickArea.localScale = new Vector3(8, 1, 4);

		// The simulation ball and the real ball start on the same spot with the same 0.22
		// collider. Their different layers, with the ignore rules above, keep them from colliding
		// with each other.
		gc.sim = Box("sim", null, 0, 0.13f, -11, 0.22f).AddComponent<SimulationBallController>();
		gc.sim.gameObject.AddComponent<Rigidbody>();
		gc.sim.gameObject.layer = simLayer;
		gc.ball = Box("ball", null, 0, 0.13f, -11, 0.22f).AddComponent<BallController>();
		gc.ball.gameObject.AddComponent<Rigidbody>();
		gc.ball.gameObject.layer = ballLayer;
		Transform ball = gc.ball.transform;

		gc.shotSett = new GameObject("shotSett").AddComponent<MainShotSettings>();
		// One MainShotSettings instance is shared by the ball, the simulation and both indicators.
		gc.ball.settings = gc.sim.settings = gc.shotSett;
		gc.shotSett.angleIndicator = Box("angleIndicator", gc.shotSett.transform, 0, 0, 1, 0.5f).AddComponent<ShotSettingsAngle>();
		gc.shotSett.angleIndicator.settings = gc.shotSett;
		gc.shotSett.dirIndicator = Box("dirIndicator", gc.shotSett.transform, 0, 0, 2, 0.5f).AddComponent<ShotSettingsDir>();
		gc.shotSett.dirIndicator.settings = gc.shotSett;
		gc.shotSett.floor = Obj("floor", null, 0, 0, 0).transform;
		gc.shotSett.indicatorLineMarker = Box("indicatorLineMarker", null, 0, 0, 0, 0).transform;

		gc.keeper = Obj("keeper", null, 0, 0, 0).AddComponent<KeeperController>();
		Clips(gc.keeper.gameObject, "start", 1f, "catch_in_place", 1f, "upper_catch", 2.2f, "low_catch_left", 5f, "low_catch_right", 5f,
			"high_catch_old_left", 1.4f, "high_catch_old_right", 1.4f);
		gc.keeper.ball = ball;
		gc.keeper.sim = gc.sim.transform;
		// The solid body box 0.8 x 1.8 x 0.4 is centred 0.9 up, so it runs from the ground to 1.8
		// m. On keeperLayer it stops the real ball but not the simulation.
		GameObject body = Area("KeeperCollisionFeedback", gc.keeper.transform, new Vector3(0, 0.9f, 0), new Vector3(0.8f, 1.8f, 0.4f), false);
		body.AddComponent<KeeperCollisionFeedback>().keeper = gc.keeper;
		body.layer = keeperLayer;
		// side takes only -1 and +1, giving two trigger hands at x = -0.6 and x = 0.6, 1.5 m up,
		// each with a stickLoc at its centre.
		for (int side = -1; side <= 1; side += 2) {
			GameObject hand = Area("KeeperCollisionFeedback", gc.keeper.transform, new Vector3(side * 0.6f, 1.5f, 0), new Vector3(0.4f, 0.5f, 0.5f), true);
			KeeperCollisionFeedback feedback = hand.AddComponent<KeeperCollisionFeedback>();
			feedback.keeper = gc.keeper;
			feedback.stickLoc = Obj("stickLoc", hand.transform, 0, 0, 0).transform;
			hand.layer = keeperLayer;
		}

		// The trigger behind the goal line spans z 0.4 to 2.0. The simulation's thin 0.1 slab sits
		// on the line itself at z = 0.
		Area("GoalContactArea", null, new Vector3(0, 1.2f, 1.2f), new Vector3(7.2f, 2.4f, 1.6f), true).AddComponent<GoalContactArea>().ball = ball;
		Area("SimGoalContactArea", null, new Vector3(0, 1.25f, 0), new Vector3(7.4f, 2.5f, 0.1f), true).AddComponent<SimGoalContactArea>().sim = gc.sim;
		// Position and size alternate. The side boxes cover x -36.2..-3.8 and 3.8..36.2, the top
		// box covers y 2.6..22.6 over x -3.8..3.8, and the back box covers z 3..5. Together they
		// surround the goal mouth.
		Vector3[] fails = { new Vector3(-20, 5, 0), new Vector3(32.4f, 20, 6), new Vector3(20, 5, 0), new Vector3(32.4f, 20, 6),
			new Vector3(0, 12.6f, 0), new Vector3(7.6f, 20, 6), new Vector3(0, 10, 4), new Vector3(80, 20, 2) };
		for (int i = 0; i < fails.Length; i += 2)
			Area("FailContactArea", null, fails[i], fails[i + 1], true).AddComponent<FailContactArea>();
		// Position and size alternate: two 2.44 m posts at x ±3.72, and a crossbar at y 2.5
		// spanning x -3.78..3.78. These are solid colliders, so the ball rebounds off them.
		Vector3[] posts = { new Vector3(-3.72f, 1.22f, 0), new Vector3(0.12f, 2.44f, 0.12f), new Vector3(3.72f, 1.22f, 0), new Vector3(0.12f, 2.44f, 0.12f),
			new Vector3(0, 2.5f, 0), new Vector3(7.56f, 0.12f, 0.12f) };
		for (int i = 0; i < posts.Length; i += 2)
			Area("GateCollisionFeedback", null, posts[i], posts[i + 1], false).AddComponent<GateCollisionFeedback>().ball = ball;

		gc.wall = Obj("wall", null, 0, 0, 0).AddComponent<WallController>();
		// The collider is centred 0.9 up so the 1.8 m member stands on the ground at its origin.
		gc.wall.memberPrefab = Area("WallMember", null, Vector3.zero, new Vector3(0.5f, 1.8f, 0.5f), false).AddComponent<WallMember>();
		gc.wall.memberPrefab.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
		Clips(Obj("Animation", gc.wall.memberPrefab.transform, 0, 0, 0), "idle", 2f);
		// This must run inside this build, before the load releases waking. MakeTemplate drops the
		// member and its Animation child from the scene and from the waking list, so only the
		// clones made later ever wake.
		Engine.MakeTemplate(gc.wall.memberPrefab.gameObject);

		gc.playerModel = Clips(Obj("playerModel", null, -0.5f, 0, -11.8f), "idle", 2f, "kick", 1f);
		gc.playerModelUniform = new Material();
		gc.keeperModelUniform = new Material();
		gc.playerSocks = new Material();
		gc.keeperSocks = new Material();
		gc.flagMaterial = new Material[] { new Material(), new Material() };

		ShadowBlobController shadow = Obj("ShadowBlobController", null, 0, 0.01f, -11).AddComponent<ShadowBlobController>();
		shadow.gameObject.AddComponent<Projector>();
		shadow.followedObject = ball;
		Obj("InitialCameraFace", null, 0, 0, 5).AddComponent<InitialCameraFace>().cam = cam;
		new GameObject("MainGUI").AddComponent<MainGUI>().gc = gc;
		new GameObject("DisableAllRenderers").AddComponent<DisableAllRenderers>();

		// The wind gauge and all the HUD below are children of the main camera, so they follow it
		// as it rotates.
		gc.wind = Obj("wind", cam, 1.5f, 1, 3).AddComponent<WindController>();
		gc.wind.tip = Box("tip", gc.wind.transform, 0, 0.2f, 0, 0).transform;
		gc.wind.shaft = Box("shaft", gc.wind.transform, 0, 0, 0, 0).transform;
		gc.wind.back = Box("back", gc.wind.transform, 0, -0.2f, 0, 0).transform;

		gc.shotSuccess = Obj("shotSuccess", cam, 0, -1, 2).AddComponent<ShotSuccessController>();
		gc.shotSuccess.markerAnchor = Obj("markerAnchor", gc.shotSuccess.transform, 0, 0, 0).transform;
		gc.shotSuccess.indicator = Box("indicator", gc.shotSuccess.transform, 0, 0, 0, 0).transform;
		gc.shotSuccess.markerRenderer = Box("markerRenderer", gc.shotSuccess.markerAnchor, 0, 0.1f, 0, 0).GetComponent<MeshRenderer>();

		gc.goalSplash = Obj("goalSplash", cam, 0, 0, 2).AddComponent<GoalSplashController>();
		gc.goalSplash.texts = new GameObject[4];
		// The four texts sit at x -0.45, -0.15, 0.15 and 0.45.
		for (int i = 0; i < 4; i++)
			gc.goalSplash.texts[i] = Box("texts" + i, gc.goalSplash.transform, i * 0.3f - 0.45f, 0.3f, 0, 0);
		gc.goalSplash.ball = Box("ball", gc.goalSplash.transform, 0, -0.2f, 0, 0);
		gc.goalSplash.patches = Box("patches", gc.goalSplash.transform, 0, -0.2f, 0.1f, 0);
		gc.goalSplash.anchorPoint = Obj("anchorPoint", cam, 0, 0, 2).transform;
		gc.goalSplash.particles = Obj("particles", gc.goalSplash.transform, 0, 0, 0).AddComponent<ParticleSystem>();
		gc.goalSplash.mainCam = gc.mainCam.gameObject;
		gc.missSplash = Obj("missSplash", cam, 0, 0, 2).AddComponent<MissSplashController>();
		gc.missSplash.text = Text("text", gc.missSplash.transform, 0, 0.3f, 0, "MISS!");
		gc.missSplash.ballAnchor = Box("ballAnchor", gc.missSplash.transform, 0, -0.2f, 0, 0).transform;
		gc.missSplash.mainAnchor = Obj("mainAnchor", cam, 0, 0, 2).transform;
		gc.defSplash = Obj("defSplash", cam, 0, 0, 2).AddComponent<DefSplashController>();
		// Shares the miss splash's anchor rather than making its own.
		gc.defSplash.mainAnchor = gc.missSplash.mainAnchor;
		gc.defSplash.text = Box("text", gc.defSplash.transform, 0, 0.3f, 0, 0);
		gc.defSplash.ball = Box("ball", gc.defSplash.transform, 0, 0, 0, 0);
		gc.defSplash.hands = new GameObject[] { Box("hands0", gc.defSplash.transform, -0.2f, 0, 0, 0), Box("hands1", gc.defSplash.transform, 0.2f, 0, 0, 0) };

		gc.stats = new TextMesh[3];
		gc.scores = new TextMesh[2];
		Transform panel = Obj("statsPanel", cam, -1.5f, 1, 2).transform;
		// The stats rows step down 0.2 each, to y 0, -0.2 and -0.4. The two scores sit side by
		// side at x 0 and 0.4.
		for (int i = 0; i < 3; i++)
			gc.stats[i] = Text("stats" + i, panel, 0, -0.2f * i, 0, "0");
		panel = Obj("scoresPanel", cam, -1.5f, 1, 2).transform;
		for (int i = 0; i < 2; i++)
			gc.scores[i] = Text("scores" + i, panel, 0.4f * i, 0, 0, "0");
		gc.ballNumTextMesh = Text("ballNumTextMesh", cam, 1.5f, 1.2f, 2, "");

		// Method name and shown text alternate. Button i is named for labels[2i] and shows
		// labels[2i+1], so i = 1 gives ResetAction showing Next Ball at y -0.4.
		string[] labels = { "KickAction", "Ready", "ResetAction", "Next Ball", "ReplayAction", "Replay" };
		gc.menuButtons = new GameUIButton[3];
		for (int i = 0; i < 3; i++) {
			gc.menuButtons[i] = Button<GameUIButton>(labels[i * 2], cam, 1.5f, -0.4f * i, 2);
			gc.menuButtons[i].gameObject.AddComponent<TextMesh>().text = labels[i * 2 + 1];
		}
		Button<GameUIButton>("BackToMainAction", cam, -1.5f, -1, 2);
		gc.exitOverlay = Box("exitOverlay", cam, 0, 0, -1, 0).transform;
		Button<GameUIButton>("BackToMainConfirmAction", gc.exitOverlay, 0, 0, 0);
		gc.cashShopButton = Obj("cashShopButton", cam, -1.5f, -1.4f, 2).transform;
		Button<GameUIButton>("GoToCashShopAction", gc.cashShopButton, 0, 0, 0);
		gc.cashShopOverlay = Box("cashShopOverlay", cam, 0, 0, -1, 0).transform;
		Button<GameUIButton>("GoToCashShopConfirmAction", gc.cashShopOverlay, 0, 0, 0);
		gc.opponentTurnOverlay = Box("opponentTurnOverlay", cam, 0, 0, -1, 0).transform;
		gc.opponentShotResult = Text("opponentShotResult", gc.opponentTurnOverlay, 0, 0, 0, "");

		// The chained assignment stores the controller in the GameController and keeps a local for
		// filling its fields.
		EndgameOverlayController end = gc.endgameOverlay = Obj("endgameOverlay", cam, 0, 0, -1).AddComponent<EndgameOverlayController>();
		end.title = Text("title", end.transform, 0, 0.8f, 0, "Match over");
		end.result = Text("result", end.transform, 0, 0.6f, 0, "");
		end.goals = Text("goals", end.transform, 0, 0.4f, 0, "");
		end.defenses = Text("defenses", end.transform, 0, 0.3f, 0, "");
		end.misses = Text("misses", end.transform, 0, 0.2f, 0, "");
		end.opponent = Text("opponent", end.transform, 0, 0.1f, 0, "");
		end.moneys = Text("moneys", end.transform, 0, 0, 0, "");
		end.goback = Text("goback", end.transform, 0, -0.3f, 0, "Back to championship");
		end.plane = Box("plane", end.transform, 0, 0, 0.1f, 0);
		Button<GameUIButton>("BackToChampAction", end.transform, 0, -0.3f, 0);
		gc.tieTextController = Obj("tieTextController", cam, 0, 0, -1).AddComponent<TieTextController>();
		gc.tieTextController.main = Text("main", gc.tieTextController.transform, 0, 0.2f, 0, "TIE!");
		gc.tieTextController.detail = Text("detail", gc.tieTextController.transform, 0, 0, 0, "");
		// This runs last because Layer reaches only children that already exist. It moves both
		// camera trees, with every HUD button and its collider, onto uiLayer, out of the balls'
		// way.
		Layer(gc.camController.transform, uiLayer);
		Layer(gc.camController.anchor, uiLayer);
	}

	/// <summary>
	/// The simulation balls, the HUD and the keeper setup play no part here; the scene only stands
	/// up the objects that tmp, Attractor, AnimTmp and Counter expect.
	/// </summary>
	static void TestScene() {
		MainCamera(0, 1, -10);
		Area("ground", null, new Vector3(0, -0.5f, 0), new Vector3(50, 1, 50), false);
		GameObject root = Obj("root", null, 0, 0, 0);
		root.AddComponent<tmp>().root = root.transform;
		Clips(root, "fall", 1f);
		Attractor attractor = Obj("Attractor", null, 0, 2, 0).AddComponent<Attractor>();
		// The hips sit at x 1 with the left and right boxes 0.4 to either side. All three are
		// under root, and each gets a Rigidbody.
		attractor.hips = Area("hips", root.transform, new Vector3(1, 1, 0), new Vector3(0.4f, 0.4f, 0.4f), false).AddComponent<Rigidbody>();
		attractor.left = Area("left", root.transform, new Vector3(0.6f, 1, 0), new Vector3(0.2f, 0.6f, 0.2f), false).AddComponent<Rigidbody>();
		attractor.right = Area("right", root.transform, new Vector3(1.4f, 1, 0), new Vector3(0.2f, 0.6f, 0.2f), false).AddComponent<Rigidbody>();
		attractor.attractedBodies = new Rigidbody[] { attractor.hips, attractor.left, attractor.right };
		Clips(Box("AnimTmp", null, -2, 0, 0, 0), "ready", 1f, "idle", 2f, "throw", 1f).gameObject.AddComponent<AnimTmp>();
		Text("Counter", null, 0, 3, 0, "").gameObject.AddComponent<Counter>();
	}
}
