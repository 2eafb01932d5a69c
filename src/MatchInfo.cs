/*
 * Describes one match between the player's and an opponent's nation and tallies its shots;
 * FinishMatch decides the winner and pays the player.
 */
using UnityEngine;
using System;

public class MatchInfo {
    public enum MatchType {
        FreeKick,
        Penalty
    };
    
    public MatchType matchType;
    public Nationality player;
    public Nationality opponent;
    public int tier;

    public int ballsMissed;
    public int ballsGoal;
    public int ballsDefended;
    public int opponentGoals;
    public int rewardedMoneys;

    public float difficulty;
    
    public bool matchEnded;
    public bool matchWonByPlayer;
    
    public MatchInfo() {
        UnityEngine.Debug.LogWarning("Calling MatchInfo short constructor");
        this.matchType = MatchType.Penalty;
        this.player = Global.nations[0];
        this.opponent = Global.nations[1];
        this.tier = 1;
    }
    
    public MatchInfo(Nationality p, Nationality o, MatchType type, int t) {
        UnityEngine.Debug.LogWarning("Calling MatchInfo long constructor");
        this.player = p;
        this.opponent = o;
        this.matchType = type;
        this.tier = t;
    }

    public int TotalBalls() {
        return ballsMissed + ballsGoal + ballsDefended;
    }
    
    /// <summary>
    /// A tie is a loss. Base reward is 100 to 199 times tier, and a win doubles it and adds 100:
    /// roll 150 at tier 2 gives 300, or 700 on a win. Each call pays and saves again.
    /// </summary>
    public void FinishMatch() {
        matchEnded = true;
        matchWonByPlayer = ballsGoal > opponentGoals;
        
        rewardedMoneys = UnityEngine.Random.Range(100, 200) * this.tier;
        if(matchWonByPlayer) {
            rewardedMoneys = rewardedMoneys * 2 + 100;
        }

        Player p = Global.player;
        p.moneys += this.rewardedMoneys;
        p.Save();
    }
}
