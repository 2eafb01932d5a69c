/*
 * Checks the championship, match and player rules through the game's own objects. Each test starts
 * from Session.Fresh and picks a nation. It then feeds match results through AdvancePhase and
 * asserts on the phase, the group scores, the ladder arrays and the player's slot in them. Later
 * tests cover match rewards, paying, saving and the random error added to a shot.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Phase = ChampionshipInfo.ChampionshipPhase;

public class ChampionshipRulesTests {
	/// <summary>
	/// xUnit builds a new instance for every test, so this resets the saved prefs and the global
	/// player, championship and match before each test.
	/// </summary>
	public ChampionshipRulesTests() {
		Session.Fresh();
	}

	/// <summary>
	/// Sets the player's nation by index into Global.nations before starting, so each test can
	/// begin from a different nation.
	/// </summary>
	static ChampionshipInfo New(int nation) {
		Global.player.currentNation = Global.nations[nation];
		return Global.StartNewChampionship();
	}

	/// <summary>
	/// Each result is one match: a win is sent as 2 goals to 1, a loss as 0 to 1.
	/// </summary>
	static void Play(ChampionshipInfo c, params bool[] wins) {
		foreach (bool won in wins)
			c.AdvancePhase(won ? 2 : 0, 1);
	}

	[Fact]
	public void WinningTheGroupAndTwoOfThreeInEachLadderLeadsToTheTitle() {
		ChampionshipInfo c = New(0);
		// Group member 0 is the player, so the three rounds meet members 1, 2 and 3 in that order.
		for (int round = 1; round <= 3; round++) {
			Assert.Same(c.groupMembers[round], c.currentOpponent);
			Play(c, true);
		}
		// Three wins give 9 points, so each win counts 3 here.
		Assert.Equal(9, c.groupScores[0]);
		Assert.Equal(Phase.Quarter, c.phase);
		// The group winner takes an even slot and meets the odd slot beside it through ^ 1; for
		// example, slot 6 meets slot 7.
		Assert.Contains(c.playerLadderPos, new[] { 0, 2, 4, 6 });
		Assert.Same(c.playerNation, c.quarter[c.playerLadderPos]);
		Assert.Same(c.currentOpponent, c.quarter[c.playerLadderPos ^ 1]);
		Assert.Equal(8, c.quarter.Distinct().Count());

		// Win, loss, win is two of three, so the player reaches the semi with the round counter
		// back at 1.
		Play(c, true, false, true);
		Assert.Equal(Phase.Semi, c.phase);
		Assert.Same(c.playerNation, c.semi[c.playerLadderPos]);
		Assert.Same(c.currentOpponent, c.semi[c.playerLadderPos ^ 1]);
		Assert.Equal(1, c.currentRound);

		Play(c, true, true, true);
		Assert.Equal(Phase.Final, c.phase);
		Assert.Same(c.playerNation, c.final[c.playerLadderPos]);
		// The final holds only slots 0 and 1, so the other side is at 1 - pos.
		Assert.Same(c.currentOpponent, c.final[1 - c.playerLadderPos]);

		Play(c, false, true, true);
		Assert.Equal(Phase.Finished, c.phase);
		Assert.False(c.eliminated);
	}

	[Fact]
	public void TheGroupRunnerUpMeetsTheWinnerAndTheLastIsEliminated() {
		ChampionshipInfo c = New(5);
		// Three losses still move the phase on to Quarter, but the player is marked eliminated and
		// is absent from the ladder.
		Play(c, false, false, false);
		Assert.Equal(Phase.Quarter, c.phase);
		Assert.True(c.eliminated);
		Assert.Equal(0, c.groupScores[0]);
		Assert.Contains(c.groupWinner, c.groupMembers.Skip(1));
		Assert.DoesNotContain(c.playerNation, c.quarter);

		c = New(5);
		c.groupName = "C";
		// The scores are set so that only the last group match is played. The player ends on 6
		// against member 1's 9 and so is runner-up. For group C the test expects the runner-up at
		// slot 7, facing the winner at slot 6.
		c.groupScores = new[] { 3, 9, 3, 3 };
		c.currentRound = 3;
		Play(c, true);
		Assert.False(c.eliminated);
		Assert.Equal(7, c.playerLadderPos);
		Assert.Same(c.playerNation, c.quarter[7]);
		Assert.Same(c.groupMembers[1], c.quarter[6]);
		Assert.Same(c.groupMembers[1], c.currentOpponent);
	}

	[Fact]
	public void WinningOneLadderMatchOfThreeEliminatesAndTheOpponentGoesOn() {
		ChampionshipInfo c = New(7);
		Play(c, true, true, true);
		Nationality opponent = c.currentOpponent;
		// One win against two losses eliminates the player, and the opponent met in that ladder
		// takes the player's slot in the semi.
		Play(c, true, false, false);
		Assert.Equal(Phase.Semi, c.phase);
		Assert.True(c.eliminated);
		Assert.Same(opponent, c.semi[c.playerLadderPos]);
	}

	[Fact]
	public void SaveThenLoadGivesBackTheSameChampionshipInEachPhase() {
		ChampionshipInfo c = New(2);
		// The first step leaves the championship in the group stage and the later steps carry it
		// into the ladders, so a save is checked in several phases.
		bool[][] steps = { new[] { true }, new[] { true, true, true }, new[] { false, true, true }, new[] { true, true, true } };
		foreach (bool[] step in steps) {
			Play(c, step);
			c.Save();
			// A separate object is loaded, so the comparisons test the stored data rather than the
			// same instance.
			ChampionshipInfo loaded = Global.StartNewChampionship();
			loaded.Load();
			Assert.Equal(c.phase, loaded.phase);
			Assert.Equal(c.playerLadderPos, loaded.playerLadderPos);
			Assert.Same(c.playerNation, loaded.playerNation);
			Assert.Same(c.currentOpponent, loaded.currentOpponent);
			Assert.Equal(c.groupName, loaded.groupName);
			Assert.Equal(c.currentRound, loaded.currentRound);
			Assert.Equal(c.roundsWon, loaded.roundsWon);
			// Only the arrays that the current phase uses are compared.
			if (c.phase == Phase.GroupStage) {
				Assert.Equal(c.groupMembers, loaded.groupMembers);
				Assert.Equal(c.groupScores, loaded.groupScores);
			} else {
				Assert.Equal(c.quarter, loaded.quarter);
			}
			if (c.phase == Phase.Semi || c.phase == Phase.Final)
				Assert.Equal(c.semi, loaded.semi);
			if (c.phase == Phase.Final)
				Assert.Equal(c.final, loaded.final);
		}
		Assert.True(Global.CanLoadChampionship());
		// Clearing removes the saved championship, so it can no longer be loaded.
		ChampionshipInfo.Clear();
		Assert.False(Global.CanLoadChampionship());
	}
}

public class MatchAndPlayerRulesTests {
	public MatchAndPlayerRulesTests() {
		Session.Fresh();
	}

	[Fact]
	public void FinishMatchRewardsAWinDoubledAndSavesTheMoney() {
		// Fresh gives the player 1000, so the money afterwards is that plus the reward. A new
		// Player reads the saved value, which shows that FinishMatch saved it.
		MatchInfo m = Global.StartNewMatch(Global.nations[0], Global.nations[1], MatchInfo.MatchType.Penalty, 2);
		m.ballsGoal = 3;
		m.opponentGoals = 2;
		m.FinishMatch();
		Assert.True(m.matchEnded && m.matchWonByPlayer);
		Assert.InRange(m.rewardedMoneys, 500, 896);
		Assert.Equal(1000 + m.rewardedMoneys, Global.player.moneys);
		Assert.Equal(Global.player.moneys, new Player().moneys);
	}

	[Fact]
	public void FinishMatchCountsADrawAsLost() {
		MatchInfo m = Global.StartNewMatch(Global.nations[0], Global.nations[1], MatchInfo.MatchType.FreeKick, 1);
		// An even score is not a win, and the reward falls in a lower range than it does for a
		// win.
		m.ballsGoal = m.opponentGoals = 2;
		m.FinishMatch();
		Assert.False(m.matchWonByPlayer);
		Assert.InRange(m.rewardedMoneys, 100, 199);
	}

	[Fact]
	public void PayTakesOnlyWhatThePlayerHasAndSaveKeepsIt() {
		Player p = Global.player;
		// 1001 is one more than the 1000 held, so nothing is taken. Paying 400 succeeds but is not
		// saved until Save, because a new Player still reads 1000.
		Assert.False(p.Pay(1001));
		Assert.Equal(1000, p.moneys);
		Assert.True(p.Pay(400));
		Assert.Equal(1000, new Player().moneys);
		p.Save();
		Player loaded = new Player();
		Assert.Equal(600, loaded.moneys);
	}

	[Fact]
	public void AdjustByErrorTurnsTheShotWithinTheErrorCap() {
		// With error 0 the direction keeps its z. With error 0.5, each random trial must keep
		// errorx within ±25 and errory within 0 to 25, and the turned direction must stay within
		// distance 0.62 of dir.normalized.
		Vector3 dir = new Vector3(0, 0.34f, 0.94f);
		ShotInfo exact = new ShotInfo(Vector3.zero, dir, 1, Vector3.zero, 11, new Vector2(0, 0));
		exact.AdjustByError(0);
		Assert.Equal(dir.z, exact.direction.z, 4);
		for (int i = 0; i < 20; i++) {
			ShotInfo s = new ShotInfo(Vector3.zero, dir, 1, Vector3.zero, 11, new Vector2(0, 0));
			s.AdjustByError(0.5f);
			Assert.InRange(s.errorx, -25f, 25f);
			Assert.InRange(s.errory, 0f, 25f);
			Assert.InRange(Vector3.Distance(dir.normalized, s.direction), 0f, 0.62f);
		}
	}
}
