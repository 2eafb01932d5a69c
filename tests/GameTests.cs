/*
 * Drives the game scene through Session command scripts and checks two things: the "name: text"
 * lines that "show" prints, and fields of the GameController, wind, keeper and cameras. Load
 * starts a match between nations[0] and nations[9] and then runs the scene. Shoot fires one ball
 * and steps frames until the match counts it. Ball adds the opponent's reply, with a hook to rig
 * the score. The championship test skips Load and builds its match through Global before running
 * the scene, so the scene plays whatever Global holds at that point.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Type = MatchInfo.MatchType;

public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for every test, so Session.Fresh() runs before each test.
	/// </summary>
	public GameTests() {
		Session.Fresh();
	}

	static GameController Load(Type type) {
		// The nation pair is fixed, so every Load plays nations[0] against nations[9]; the opening
		// test checks their flag and keeper textures.
		Global.StartNewMatch(Global.nations[0], Global.nations[9], type, 1);
		Session.Run("GameScene", "wait 1.5");
		return Session.Find<GameController>();
	}

	/// <summary>
	/// Arms the meter, fires when its needle is in the accurate zone and plays until the shot ends.
	/// </summary>
	static void Shoot(GameController gc) {
		// TotalBalls is read before the kick so the loop below can tell when this shot has been
		// counted.
		int before = Global.matchInfo.TotalBalls();
		Session.Continue("click KickAction", "wait 0.2");
		// Steps single frames instead of timed waits, so the second click comes on the first frame
		// with the needle within 2 of zero.
		while (Mathf.Abs(gc.shotSuccess.arrowAngle) > 2)
			Engine.Frame();
		Session.Continue("click KickAction");
		// Capped at 600 frames, so a shot the match never counts still returns and the caller's
		// assertions fail instead of the test hanging.
		for (int i = 0; i < 600 && Global.matchInfo.TotalBalls() == before; i++)
			Engine.Frame();
	}

	static Vector3[] Line() {
		// The tests take the midpoint of vertices 14 and 15 of this mesh as the line's sideways
		// position at that point.
		return Session.Named("Shot settings line").GetComponent<MeshFilter>().mesh.vertices;
	}

	[Fact]
	public void AMatchOpensWithTheNationsAndThePenaltySpotOrAFreeKickSpotWithAWall() {
		GameController gc = Load(Type.Penalty);
		string shown = Session.Continue("show");
		Assert.Contains("ballNumTextMesh: BALL 1", shown);
		Assert.Contains("KickAction: Ready", shown);
		Assert.Equal(gc.penaltyBallPoint.position.z, gc.ball.transform.position.z);
		Assert.Equal("pl", gc.flagMaterial[0].mainTexture.name);
		Assert.Equal("grecja", gc.keeperModelUniform.mainTexture.name);
		// A penalty has no wall members, while the free kick below has five.
		Assert.Empty(gc.wall.GetComponentsInChildren<WallMember>());
		// The wind angle is read before and after a 3 second wait, so a wind that never moves
		// fails the test.
		float angle = gc.wind.angle;
		Session.Continue("wait 3");
		Assert.NotEqual(angle, gc.wind.angle);

		gc = Load(Type.FreeKick);
		Vector3 ball = gc.ball.transform.position;
		Assert.InRange(ball.x, -8f, 8f);
		Assert.InRange(ball.z, -26f, -18f);
		WallMember[] members = gc.wall.GetComponentsInChildren<WallMember>();
		Assert.Equal(5, members.Length);
		// Members 0.5 wide stand the wall's padding of 0.4 apart.
		Assert.Equal(0.9f, members[1].transform.localPosition.x - members[0].transform.localPosition.x, 3);
	}

	[Fact]
	public void DraggingTheHandlesTurnsTheShotSetsCurlAndPowerAndTurnsTheView() {
		GameController gc = Load(Type.Penalty);
		// Dragging 30 sideways and -20 up gives a yaw of 15 and a pitch of -10, half the drag;
		// eulerAngles reports the pitch as 350 because Unity returns angles from 0 to 360.
		Session.Continue("drag dirIndicator 30 -20");
		Vector3 turn = gc.shotSett.transform.rotation.eulerAngles;
		Assert.Equal(15, turn.y, 1);
		Assert.Equal(360 - 10, turn.x, 1);
		Session.Continue("drag angleIndicator 40 10");
		Assert.True(gc.shotSett.angleIndicator.angle > 0);
		Assert.Equal(1.2f, gc.shotSett.angleIndicator.power, 2);
		// The camera drag is not halved: 20 sideways turns the view's anchor by 20 degrees.
		Session.Continue("drag camController 20 0");
		Assert.Equal(20, gc.camController.anchor.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void TheAimingLineFollowsTheCurlAndPowerHandleUntilTheNextBall() {
		GameController gc = Load(Type.Penalty);
		Session.Continue("drag angleIndicator 40 10");
		Transform handle = gc.shotSett.angleIndicator.transform;
		Vector3[] line = Line();
		// The line passes through the handle: the midpoint of vertices 14 and 15 matches the
		// handle's x, and the handle's z sits at the power, 1.2.
		Assert.Equal(handle.localPosition.x, (line[14].x + line[15].x) / 2, 3);
		Assert.Equal(1.2f, handle.localPosition.z, 2);
		Color end = Session.Named("Shot settings line").GetComponent<MeshFilter>().mesh.colors.Last();
		// Worked: power 1.2 out of 1.5 is 0.8 of the way from yellow to red, and red has no green,
		// so the end's green is 0.2 of yellow's green.
		Assert.Equal(Color.Lerp(Color.yellow, Color.red, 1.2f / 1.5f).g, end.g, 3);

		Shoot(gc);
		Session.Continue("click ResetAction");
		line = Line();
		// After the ball and ResetAction the line is straight again and the handle is back at
		// power 1.
		Assert.Equal(0, (line[14].x + line[15].x) / 2, 3);
		Assert.Equal(1, handle.localPosition.z, 3);
	}

	[Fact]
	public void ReadyStartsTheMeterAndCancelStopsIt() {
		GameController gc = Load(Type.Penalty);
		string shown = Session.Continue("click KickAction", "wait 0.3", "show");
		Assert.Contains("KickAction: FIRE!", shown);
		Assert.Contains("ResetAction: Cancel", shown);
		float error = gc.shotSuccess.GetError();
		Session.Continue("wait 0.3");
		// GetError differs 0.3 seconds later, so the meter moves while armed.
		Assert.NotEqual(error, gc.shotSuccess.GetError());
		shown = Session.Continue("click ResetAction", "wait 0.3", "show");
		Assert.Contains("KickAction: Ready", shown);
		Assert.DoesNotContain("ResetAction", shown);
		// After Cancel the needle angle must not change over half a second, so the meter has
		// stopped.
		float angle = gc.shotSuccess.arrowAngle;
		Session.Continue("wait 0.5");
		Assert.Equal(angle, gc.shotSuccess.arrowAngle);
		Assert.False(gc.shotSuccess.isOn);
	}

	/// <summary>
	/// Each row gives the aim drag and the stat line expected after the shot: stats0 is paired with
	/// the goal splash, stats1 with the save splash and stats2 with the miss splash. With
	/// keeperTouched set, the drag of 50 that misses in the third row counts as a save instead.
	/// </summary>
	[Theory]
	[InlineData(Type.Penalty, 30, 0, "stats0: 1", false)]
	[InlineData(Type.Penalty, 0, 0, "stats1: 1", false)]
	[InlineData(Type.Penalty, 50, 0, "stats2: 1", false)]
	[InlineData(Type.Penalty, 50, 0, "stats1: 1", true)]
	[InlineData(Type.FreeKick, 0, 0, "stats2: 1", false)]
	public void AShotEndsAsAGoalASaveOrAMissFromTheAimAndThePhysics(Type type, int dx, int dy, string stat, bool keeperTouched) {
		GameController gc = Load(type);
		gc.keeper.gotHitByBall = keeperTouched;
		Vector3 spot = gc.ball.transform.position;
		Vector3 view = gc.camController.anchor.position;
		if (type == Type.FreeKick)
			dx = (int)System.Math.Round(2 * Mathf.Rad2Deg * System.Math.Atan2(-spot.x, -spot.z));
		Session.Continue("drag dirIndicator " + dx + " " + dy);
		Shoot(gc);
		Assert.Contains(stat, Session.Continue("show"));
		MonoBehaviour splash = stat == "stats0: 1" ? gc.goalSplash : (stat == "stats1: 1" ? (MonoBehaviour)gc.defSplash : gc.missSplash);
		// The splash that belongs to the result must have moved to local z 2.
		Assert.Equal(2, splash.transform.localPosition.z);
		if (stat == "stats0: 1")
			Assert.InRange(gc.keeper.transform.position.x, 1.5f, 2.4f);
		if (type == Type.FreeKick) {
			Assert.True(gc.ball.transform.position.z < spot.z);
			// The view follows the shot from the free kick's own spot, one unit on at most.
			Assert.InRange(gc.camController.anchor.position.z - view.z, 0.1f, 1f);
			Assert.Equal(view.x, gc.camController.anchor.position.x, 3);
		}

		Assert.Contains("ReplayAction: Replay", Session.Continue("wait 3", "click ResetAction", "show"));
		// After ResetAction the ball is back exactly on its spot and the keeper is back at x 0.
		Assert.Equal(spot, gc.ball.transform.position);
		Assert.Equal(0, gc.keeper.transform.position.x);
	}

	[Fact]
	public void ReplayPlaysTheLastShotAtHalfSpeedThroughTheReplayCamera() {
		GameController gc = Load(Type.Penalty);
		Vector3 spot = gc.ball.transform.position;
		Session.Continue("drag dirIndicator 30 0");
		Shoot(gc);
		Session.Continue("click ReplayAction", "wait 0.5");
		// Half a second into the replay, time runs at half speed, the replay camera has replaced
		// the main one, and the ball has been put back on its spot.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(gc.replayCam.enabled && !gc.mainCam.enabled);
		Assert.Equal(spot, gc.ball.transform.position);
		Session.Continue("wait 7");
		// Seven more seconds carry the ball past z 0 again while the goal count stays at 1, so a
		// replay adds no goal.
		Assert.True(gc.ball.transform.position.z > 0);
		Assert.Equal(1, gc.goals);

		// A second click on ReplayAction ends the replay, restoring normal time, the main camera
		// and the ball's spot.
		Assert.Contains("KickAction: Ready", Session.Continue("click ReplayAction", "show"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(gc.mainCam.enabled && !gc.replayCam.enabled);
		Assert.Equal(spot, gc.ball.transform.position);
		// Once a new ball is kicked, the replay of the old one is no longer offered.
		Assert.DoesNotContain("ReplayAction", Session.Continue("click KickAction", "wait 0.2", "click KickAction", "show"));
	}

	[Fact]
	public void BackToMainPausesUntilPressedAgainAndItsConfirmationLoadsTheMainMenu() {
		GameController gc = Load(Type.Penalty);
		// The first click pauses with time scale 0 and moves the exit overlay to positive z; the
		// second click undoes both.
		Session.Continue("click BackToMainAction");
		Assert.True(gc.exitOverlay.localPosition.z > 0);
		Assert.Equal(0, Time.timeScale);
		Session.Continue("click BackToMainAction");
		Assert.True(gc.exitOverlay.localPosition.z < 0);
		Assert.Equal(1, Time.timeScale);
		// A third click opens the overlay again, and its confirm button loads the main menu within
		// the 1.2 second wait.
		Assert.Contains("scene MainMenu", Session.Continue("click BackToMainAction", "click BackToMainConfirmAction", "wait 1.2"));
	}

	/// <summary>
	/// Plays the next ball and the opponent's reply; set, if given, runs once the reply is counted.
	/// </summary>
	static string Ball(GameController gc, System.Action set) {
		Shoot(gc);
		string shown = Session.Continue("wait 3.3", "show");
		if (set != null)
			set();
		Session.Continue("wait 4");
		return shown;
	}

	[Fact]
	public void AChampionshipMatchCountsTheOpponentExtendsATieAndEndsWithTheResult() {
		Global.player.currentNation = Global.nations[6];
		Global.StartNewChampionship().InitNextMatch();
		Global.matchInfo.matchType = Type.Penalty;
		Global.gameState = Global.GameState.Normal;
		MatchInfo m = Global.matchInfo;
		Session.Run("GameScene", "wait 1.5");
		GameController gc = Session.Find<GameController>();

		// The hook adds three misses after the first ball, so four balls are used and the counter
		// reads BALL 5.
		string shown = Ball(gc, () => m.ballsMissed += 3);
		// The expected reply line is chosen from what the match recorded in opponentGoals,
		// whichever way the reply went.
		Assert.Contains(m.opponentGoals == 1 ? "opponentShotResult: SCORED!" : "opponentShotResult: MISSED!", shown);
		Assert.Contains("scores1: " + m.opponentGoals, shown);
		Assert.Contains("ballNumTextMesh: BALL 5", Session.Continue("click ResetAction", "show"));

		// Setting the opponent's goals equal to the player's forces a tie, which the match answers
		// by extending to ten shots, with the endgame overlay left at negative z.
		Ball(gc, () => m.opponentGoals = m.ballsGoal);
		Assert.Contains("detail: Match extended to 10 shots", Session.Continue("show"));
		Assert.True(gc.endgameOverlay.transform.localPosition.z < 0);

		Session.Continue("click ResetAction");
		// Four more misses, with the opponent one goal ahead, end the match as a loss and bring
		// the overlay to positive z.
		m.ballsMissed += 4;
		Ball(gc, () => m.opponentGoals = m.ballsGoal + 1);
		Assert.True(gc.endgameOverlay.transform.localPosition.z > 0);
		shown = Session.Continue("show");
		Assert.Contains("result: YOU LOST!", shown);
		Assert.Contains("moneys: Earned money           " + m.rewardedMoneys, shown);
		// A new Player reads back the saved money, which must be 1000 plus the reward shown.
		Assert.Equal(1000 + m.rewardedMoneys, new Player().moneys);

		Assert.Contains("scene ChampionshipScene", Session.Continue("click BackToChampAction", "wait 1.2"));
		// Returning to the championship moves it to round 2, and group scores 1 and 2 add up to 6.
		Assert.Equal(2, Global.championship.currentRound);
		Assert.Equal(6, Global.championship.groupScores[1] + Global.championship.groupScores[2]);
	}

	[Fact]
	public void TestSceneSwitchesTheRagdollPlaysTheKeeperAndCounts() {
		Session.Run("TestScene", "wait 0.5");
		Attractor attractor = Session.Find<Attractor>();
		Assert.True(attractor.hips.isKinematic);
		// RAG lets the ragdoll fall: the hips stop being kinematic, leave (1, 1, 0) and stay
		// within 1.5 of the attractor.
		Session.Continue("gui RAG", "wait 1");
		Assert.False(attractor.hips.isKinematic);
		Assert.InRange(Vector3.Distance(attractor.hips.position, attractor.transform.position), 0f, 1.5f);
		Assert.NotEqual(new Vector3(1, 1, 0), attractor.hips.position);
		// NO holds the hips in place, so half a second and a PL press later they have not moved,
		// and PL starts the fall animation on tmp.
		Session.Continue("gui NO");
		Vector3 held = attractor.hips.position;
		Session.Continue("wait 0.5", "gui PL");
		Assert.Equal(held, attractor.hips.position);
		Assert.True(Session.Find<tmp>().animation["fall"].enabled);

		AnimTmp keeper = Session.Find<AnimTmp>();
		Assert.True(keeper.animation["idle"].enabled);
		// DefendAt sends the keeper to the given point, where it plays throw 1.5 seconds later.
		keeper.DefendAt(new Vector3(-2, 1, 1));
		Session.Continue("wait 1.5");
		Assert.True(keeper.animation["throw"].enabled);
		Assert.Equal(new Vector3(-2, 1, 1), keeper.transform.position);

		Counter counter = Session.Find<Counter>();
		counter.Count(true);
		Session.Continue("wait 1");
		string text = counter.GetComponent<TextMesh>().text;
		// Parsed with the invariant culture so the check does not depend on the machine's decimal
		// separator; Count(true) shows about 1 after a second, and Count(false) leaves the text as
		// it was.
		Assert.Equal(1, float.Parse(text, System.Globalization.CultureInfo.InvariantCulture), 1);
		counter.Count(false);
		Session.Continue("wait 1");
		Assert.Equal(text, counter.GetComponent<TextMesh>().text);
	}
}
