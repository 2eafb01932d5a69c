/*
 * Plays the nation pick and championship screens through Session scripts. free and champ are
 * command prefixes that wait out the main menu's roll-in and open the Free or Championship group,
 * and Then appends further commands. Start builds a championship for a chosen nation directly
 * through Global, so a test can advance and save it before opening the championship scene. Name
 * writes each line break in a nation's name as a backslash and n, the form in which names appear
 * in the show output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickTests {
	static readonly string[] free = { "wait 4", "click FreeAction", "wait 3" };
	static readonly string[] champ = { "wait 4", "click ChampAction", "wait 3" };

	public PickTests() {
		Session.Fresh();
	}

	static string[] Then(string[] first, params string[] more) {
		return first.Concat(more).ToArray();
	}

	static string Name(Nationality n) {
		return n.name.Replace("\n", "\\n");
	}

	static ChampionshipInfo Start(int nation) {
		Global.player.currentNation = Global.nations[nation];
		Global.gameState = Global.GameState.Normal;
		return Global.StartNewChampionship();
	}

	[Fact]
	public void FreeModesPickBothNationsThenStartTheirMatch() {
		// After FreeKickAction the player's own nation is picked first: node 3 is nations[3],
		// shown as Netherlands, and BackAction from the opponent step keeps that pick.
		string shown = Session.Run("MainMenu", Then(free, "click FreeKickAction", "wait 2", "click ContinueAction", "show"));
		Assert.Contains("title: Choose your nation", shown);
		shown = Session.Continue("click nodes3", "show");
		Assert.Contains("nameMesh: Netherlands", shown);
		Assert.Equal("niderlandy", Session.Find<NationPickController>().uniformMaterial.mainTexture.name);
		Assert.Contains("title: Choose your opponent", Session.Continue("click ContinueAction", "show"));
		shown = Session.Continue("click BackAction", "show");
		Assert.Contains("title: Choose your nation", shown);
		Assert.Contains("nameMesh: Netherlands", shown);
		// Node 6 on the opponent screen becomes the opponent, and the free kick match type carries
		// into GameScene.
		Assert.Contains("scene GameScene", Session.Continue("click ContinueAction", "click nodes6", "click ContinueAction", "wait 1.5"));
		Assert.Same(Global.nations[3], Global.matchInfo.player);
		Assert.Same(Global.nations[6], Global.matchInfo.opponent);
		Assert.Equal(MatchInfo.MatchType.FreeKick, Global.matchInfo.matchType);

		// The penalty button leads the same way to a penalty match.
		Session.Run("MainMenu", Then(free, "click PenaltyKickAction", "wait 2", "click nodes0", "click ContinueAction", "click nodes1", "click ContinueAction", "wait 1.5"));
		Assert.Equal(MatchInfo.MatchType.Penalty, Global.matchInfo.matchType);
	}

	[Fact]
	public void NewChampionshipShowsTheGroupThenPlaysTheFirstMatch() {
		// The picked nation heads the group as member 0 among four distinct members, all on score
		// 0, and the first opponent is member 1.
		string shown = Session.Run("MainMenu", Then(champ, "click NewChampAction", "wait 2", "click nodes5", "click ContinueAction", "wait 1.5", "show"));
		ChampionshipInfo c = Global.championship;
		Assert.Same(Global.nations[5], c.groupMembers[0]);
		Assert.Equal(4, c.groupMembers.Distinct().Count());
		Assert.Contains("groupTextMesh: Group " + c.groupName, shown);
		for (int i = 0; i < 4; i++) {
			Assert.Contains("groupSplashes" + i + ": " + Name(c.groupMembers[i]), shown);
			Assert.Contains("groupScoreMeshes" + i + ": 0", shown);
		}
		Assert.Contains("currentMatchSplashes1: " + Name(c.currentOpponent), shown);
		ChampScreenController csc = Session.Find<ChampScreenController>();
		Assert.Equal(0, csc.groupTransform.position.x);
		Session.Continue("click ContinueAction", "wait 1.5");
		Assert.Equal(0, csc.nextMatchTransform.position.x, 3);
		// CanLoadChampionship turns true only once the first match's scene has been loaded.
		Assert.False(Global.CanLoadChampionship());
		Assert.Contains("scene GameScene", Session.Continue("click ContinueAction", "wait 1.5"));
		Assert.True(Global.CanLoadChampionship());
		Assert.Same(Global.nations[5], Global.matchInfo.player);
		Assert.Same(c.groupMembers[1], Global.matchInfo.opponent);
	}

	[Fact]
	public void EachPhaseShowsItsLadderWithThePlayerMarkedAndTheTitlePaysOnce() {
		ChampionshipInfo c = Start(2);
		string[] titles = { "Quarter-finals!", "Semi-finals!", "Finals!", "Summary" };
		ChampScreenController csc = null;
		for (int phase = 0; phase < 4; phase++) {
			// Three AdvancePhase(2, 1) calls bring the championship to the next ladder phase,
			// which is saved and then shown; phase 3 is the summary.
			for (int i = 0; i < 3; i++)
				c.AdvancePhase(2, 1);
			c.Save();
			Assert.Contains("ladderPhaseTextMesh: " + titles[phase], Session.Run("ChampionshipScene", "wait 1", "show"));
			csc = Session.Find<ChampScreenController>();
			// Phases 0 to 2 read the quarter, semi or final node at the player's ladder position,
			// and the summary reads cNode.
			ChampNode node = phase == 3 ? csc.cNode : new[] { csc.qNodes, csc.sNodes, csc.fNodes }[phase][c.playerLadderPos];
			Assert.Same(c.playerNation, node.nation);
			Assert.InRange(Vector3.Distance(node.transform.position, csc.playerNationIndicator.transform.position), 0, 0.001f);
		}
		// The title pays once: money is 11000, a newly read Player has the same amount, and the
		// finished championship can no longer be loaded.
		Assert.Equal(11000, Global.player.moneys);
		Assert.False(Global.CanLoadChampionship());
		Session.Continue("wait 4");
		// Four seconds on, the win splash has moved to negative z.
		Assert.True(csc.winSplash.transform.localPosition.z < 0);
		Assert.Contains("scene MainMenu", Session.Continue("click ToggleBackToMain", "wait 1.5"));
		Assert.Equal(11000, new Player().moneys);
	}

	[Fact]
	public void AnEliminatedPlayerSeesTheOverlayAndBackLeavesWithoutSaving() {
		ChampionshipInfo c = Start(7);
		// The championship is saved first and then given three plain AdvancePhase calls, which the
		// scene shows as eliminated: overlay at negative z, continue button at positive z.
		c.Save();
		for (int i = 0; i < 3; i++)
			c.AdvancePhase();
		Session.Run("ChampionshipScene", "wait 1");
		ChampScreenController csc = Session.Find<ChampScreenController>();
		Assert.True(csc.eliminatedOverlay.localPosition.z < 0);
		Assert.True(csc.continueButton.localPosition.z > 0);
		// Back leaves without saving, and the save made earlier can no longer be loaded either.
		Assert.Contains("scene MainMenu", Session.Continue("click ToggleBackToMain", "wait 1.5"));
		Assert.False(Global.CanLoadChampionship());
	}

	[Fact]
	public void ASavedChampionshipLoadsBackAlsoAfterARestartUntilExited() {
		Global.player.currentNation = Global.nations[4];
		// No championship is started before the scene runs; the test reads the one the scene puts
		// in Global.championship and advances it to round 2.
		Session.Run("ChampionshipScene", "wait 1");
		ChampionshipInfo c = Global.championship;
		c.AdvancePhase(2, 1);
		Assert.Contains("scene MainMenu", Session.Continue("click ToggleBackToMain", "click SaveAndExitAction", "wait 1.5"));
		string[] load = Then(champ, "click LoadChampAction", "wait 1.5", "show");
		string shown = Session.Continue(load);
		Assert.Equal(c.groupMembers, Global.championship.groupMembers);
		Assert.Contains("stageTextMesh: Group stage", shown);
		Assert.Contains("initOverlayTM1: Round 2", shown);
		// Restart runs the menu anew with the saved state, and the reloaded stage, group and round
		// lines must match those shown before. Exiting there drops the save, so a second restart
		// finds no Load button.
		string restarted = Session.Restart("MainMenu", Then(load, "click ToggleBackToMain", "click ExitAction", "wait 1.5"));
		foreach (string line in shown.Split('\n').Where(l => l.StartsWith("stage") || l.StartsWith("groupSplashes") || l.StartsWith("initOverlayTM1")))
			Assert.Contains(line, restarted);
		Assert.Contains("no target LoadChampAction", Session.Restart("MainMenu", load));
	}

	[Fact]
	public void DebugToolsAdvanceSaveOrDropTheChampionshipAndSwitchOffRenderersAndColliders() {
		// The AdvancePhase debug button moves to round 2, and Save and quit stores that as
		// CurrentRound 2 in PlayerPrefs; Quit without saving later leaves nothing to load.
		Session.Run("ChampionshipScene", "wait 1", "click AdvancePhase");
		Assert.Equal(2, Global.championship.currentRound);
		Assert.Contains("scene MainMenu", Session.Continue("gui Save and quit"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentRound"));
		Assert.Contains("scene ChampionshipScene", Session.Continue(Then(champ, "click LoadChampAction", "wait 1.5")));
		Assert.Contains("scene MainMenu", Session.Continue("gui Quit without saving"));
		Assert.False(Global.CanLoadChampionship());

		// With renderers off, show prints no text lines, so the output holds only the two scene
		// lines; RENON brings the lines back, and COLOFF leaves the click nothing to hit.
		Assert.Equal("scene GameScene\nscene GameScene\n", Session.Run("GameScene", "wait 1.5", "gui RENOFF", "show"));
		Assert.Contains("KickAction: Ready", Session.Continue("gui RENON", "show"));
		Assert.Contains("no target KickAction", Session.Continue("gui COLOFF", "click KickAction"));
	}

	[Fact]
	public void PickNationButtonLoadsTheChampionshipOnlyOnceShown() {
		// The pick button ignores clicks until Show is called and the wait has passed.
		Assert.DoesNotContain("scene ChampionshipScene", Session.Run("CountryPickScene", "wait 1", "click PickNationButton"));
		Session.Find<PickNationButton>().Show();
		Assert.Contains("scene ChampionshipScene", Session.Continue("wait 1.5", "click PickNationButton"));
	}

	[Fact]
	public void PhaseAnnounceShowsItsTextAndFadesItIn() {
		Session.Run("ChampionshipScene", "wait 1");
		CurrPhaseDisplay display = Session.Find<CurrPhaseDisplay>();
		// The phase display starts transparent, and 2.5 seconds after PhaseAnnounce it shows the
		// text at full alpha.
		Assert.Equal(0, display.renderer.material.color.a);
		display.PhaseAnnounce("Finals!");
		Assert.Contains("phaseDisplay: Finals!", Session.Continue("wait 2.5", "show"));
		Assert.Equal(1, display.renderer.material.color.a, 3);
	}
}
