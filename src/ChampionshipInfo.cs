/*
 * Runs a single-player tournament: a four-nation group stage, then quarter-final, semi-final and
 * final ladders. In each knockout stage three matches are played and at least two must be won. The
 * constructor fills the player's group from a pool of unplaced nations, drawn at random without
 * replacement. AdvancePhase is called after every match: it records the result, simulates other
 * results at random and builds the next ladder. InitNextMatch creates the next MatchInfo, and Save
 * and Load round-trip the state through PlayerPrefs, keyed by phase.
 */
using System.Collections;
using UnityEngine;
using System;

public class ChampionshipInfo {
    /// <summary>
    /// Save stores the int value, so GroupStage is 0 and Final is 3; InitNextMatch adds 1 to get
    /// match tiers 1 to 4.
    /// </summary>
    public enum ChampionshipPhase : int { GroupStage, Quarter, Semi, Final, Finished, Failed }
   
    public Nationality[] groupMembers;
    /// <summary>
    /// Points per group slot: index 0 is the player and indices 1 to 3 match groupMembers; each win
    /// is worth 3.
    /// </summary>
    public int[] groupScores = new int[] {0, 0, 0, 0};

    /// <summary>
    /// Quarter slots are paired 0-1, 2-3, 4-5, 6-7, and slot k of semi and final is fed by pair 2k
    /// and 2k+1 of the stage before.
    /// </summary>
    public Nationality[] quarter;
    public Nationality[] semi;
    public Nationality[] final;

    public Nationality playerNation;
    public Nationality currentOpponent;
    public Nationality groupWinner;

    public Vector2[] scoreHistory;
    /// <summary>
    /// x is the player's score and y the opponent's; Save truncates both to int.
    /// </summary>
    public Vector2 currentScores;
    public string groupName;
    /// <summary>
    /// 1-based match number within the phase; in the group stage it is also the opponent's
    /// groupMembers index.
    /// </summary>
    public int currentRound = 1;
    public int roundsWon = 0;
    
    public ArrayList currentNations;
    /// <summary>
    /// Index into quarter, later halved into the player's slot in semi and then final.
    /// </summary>
    public int playerLadderPos;
    /// <summary>
    /// Once set, the phases keep advancing, with the player's ladder slot filled by whoever beat
    /// them.
    /// </summary>
    public bool eliminated = false;
    
    public ChampionshipPhase phase = ChampionshipPhase.GroupStage;
    public MatchInfo matchInfo;

    public ChampionshipInfo() {
		Debug.LogWarning("Calling championship constructor");
        currentNations = new ArrayList(Global.nations);
        // A Nationality with num -1 counts as no choice; the fallback reads the saved index, which
        // GetInt gives as 0 when the key is missing.
        if (Global.player.currentNation != null && !Global.player.currentNation.isEmpty())
        {
            playerNation = Global.player.currentNation;
        }
        else
        {
            playerNation = Global.nations[PlayerPrefs.GetInt("PlayerNation")];
        }
        // Removing the player's nation before any draw keeps it from being drawn as an opponent.
        currentNations.Remove(playerNation);

        currentOpponent = GetRandomNation();
        
        // Must be allocated before StartGroup, which writes into it.
        groupMembers = new Nationality[4];
        StartGroup();
        
        quarter = new Nationality[8];
        semi = new Nationality[4];
        final = new Nationality[2];
        
    }

    public void AdvancePhase() {
        this.AdvancePhase(0, 0);
    }

    /// <summary>
    /// Only a strictly higher player score counts as a win, so a draw is a loss; the no-argument
    /// overload passes 0-0 and so records a loss.
    /// </summary>
    public void AdvancePhase(int playerScore, int opponentScore) {
        switch(phase) {
            case ChampionshipPhase.GroupStage:
                // Winner of the player's match gets 3 points: slot 0 for the player, otherwise the
                // current opponent's slot.
                if(playerScore > opponentScore) {
                    this.groupScores[0] += 3;
                } else {
                    this.groupScores[currentRound] += 3;
                }
                
                if(currentRound == 3) {
                    phase = ChampionshipPhase.Quarter;
                    if(UnityEngine.Random.Range(0, 2) == 1) {
                        this.groupScores[1] += 3;
                    } else {
                        this.groupScores[3] += 3;
                    }
                    
                    AdvanceFromGroup();
                    this.currentRound = 1;
                    
                } else {
                    // Pre-increment moves to the next round and picks that member, e.g. after
                    // round 1 the opponent becomes groupMembers[2].
                    currentOpponent = groupMembers[++this.currentRound];

                    // Entering rounds 2 and 3, and leaving round 3, each awards 3 points at random
                    // to one of two members, standing in for a match the player does not play.
                    switch(currentRound) {
                        case 2:
                            if(UnityEngine.Random.Range(0, 2) == 1) {
                                this.groupScores[1] += 3;
                            } else {
                                this.groupScores[2] += 3;
                            }
                            break;
                        case 3:
                            if(UnityEngine.Random.Range(0, 2) == 1) {
                                this.groupScores[2] += 3;
                            } else {
                                this.groupScores[3] += 3;
                            }
                            break;
                    }
                }
                break;

            case ChampionshipPhase.Quarter:
                this.AdvanceRound(playerScore > opponentScore);
                // Round reaches 4 after three matches; fewer than two wins eliminates the player.
                if(this.currentRound == 4) {
                    if(this.roundsWon < 2)
                        this.eliminated = true;

                    phase = ChampionshipPhase.Semi;
                    this.BuildSemiLadder();
                    
                    this.currentRound = 1;
                    // Reset so the next stage again counts from round 1 with no wins.
                    this.roundsWon = 0;
                }
                break;

            case ChampionshipPhase.Semi:
                this.AdvanceRound(playerScore > opponentScore);
                if(this.currentRound == 4) {
                    if(this.roundsWon < 2)
                        this.eliminated = true;

                    phase = ChampionshipPhase.Final;
                    this.BuildFinalLadder();
                    
                    this.currentRound = 1;
                    this.roundsWon = 0;
                }
                break;

            case ChampionshipPhase.Final:
                this.AdvanceRound(playerScore > opponentScore);
                if(this.currentRound == 4) {
                    if(this.roundsWon < 2)
                        this.eliminated = true;

                    // Finished is reached whether or not the player won; eliminated holds whether
                    // they fell at some stage.
                    phase = ChampionshipPhase.Finished;
                }
                break;
        }
        
    }

    public void AdvanceRound(bool won) {
        this.currentRound++;
        if(won)
            this.roundsWon += 1;
    }
    
    public void Fail() {
        phase = ChampionshipPhase.Failed;  
    }

    /// <summary>
    /// Nations are stored as their num values, each followed by 'a', e.g. nums 3 and 7 give "3a7a".
    /// </summary>
    public void Save() {
        PlayerPrefs.SetInt("IsChampSaved", 1);
        PlayerPrefs.SetInt("CurrentPhase", (int)phase);
        PlayerPrefs.SetInt("PlayerLadderPos", this.playerLadderPos);
        PlayerPrefs.SetInt("PlayerNation", this.playerNation.num);
        PlayerPrefs.SetInt("CurrentRound", this.currentRound);
        PlayerPrefs.SetInt("RoundsWon", this.roundsWon);
        PlayerPrefs.SetString("GroupName", this.groupName);
        string nationString = "";
        string groupString = "";
        
        // Written order is what Load expects: group members only in GroupStage, group members and
        // quarter in Quarter, quarter and semi in Semi, then quarter, semi and final in Final;
        // Finished and Failed write an empty string.
        switch(this.phase) {
        case ChampionshipPhase.GroupStage:
            for(int i = 0; i < 4; i++) {
                nationString += this.groupMembers[i].num + "a";
                groupString += this.groupScores[i] + "a";
            }
            
            PlayerPrefs.SetString("SavedGroupScores", groupString);
            break;
            
        case ChampionshipPhase.Quarter:
            for(int i = 0; i < 4; i++) {
                nationString += this.groupMembers[i].num + "a";
                groupString += this.groupScores[i] + "a";
            }
            
            PlayerPrefs.SetString("SavedGroupScores", groupString);
            
            foreach(var n in this.quarter) {
                nationString += n.num + "a";
            }
            break;
        case ChampionshipPhase.Semi:
            foreach(var n in this.quarter) {
                nationString += n.num + "a";
            }
            foreach(var n in this.semi) {
                nationString += n.num + "a";
            }
            break;
            
        case ChampionshipPhase.Final:
            foreach(var n in this.quarter) {
                nationString += n.num + "a";
            }
            foreach(var n in this.semi) {
                nationString += n.num + "a";
            }
            foreach(var n in this.final) {
                nationString += n.num + "a";
            }
            break;
        }
        
        PlayerPrefs.SetString("CurrentNations", nationString);
        
        PlayerPrefs.SetInt("CurrentScorePlayer", (int)this.currentScores.x);
        PlayerPrefs.SetInt("CurrentScoreOpponent", (int)this.currentScores.y);
        
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Fills arrays the constructor allocated, so it must run on a constructed instance.
    /// </summary>
    public void Load() {
        if(PlayerPrefs.GetInt("IsChampSaved") == 1) {
            this.phase = (ChampionshipPhase)PlayerPrefs.GetInt("CurrentPhase");
            this.playerLadderPos = PlayerPrefs.GetInt("PlayerLadderPos");
            Global.player.currentNation = this.playerNation = Global.nations[PlayerPrefs.GetInt("PlayerNation")];
            this.currentRound = PlayerPrefs.GetInt("CurrentRound");
            this.roundsWon = PlayerPrefs.GetInt("RoundsWon");
            this.groupName = PlayerPrefs.GetString("GroupName");

            // Every num ends with 'a', so Split leaves an empty last entry that the loop skips:
            // "3a7a" gives 3, 7 and "", so two nations.
            string[] savedNations = PlayerPrefs.GetString("CurrentNations").Split('a');
            Nationality[] n = new Nationality[savedNations.Length - 1];
            for(int i = 0; i < savedNations.Length - 1; i++) {
                n[i] = Global.nations[int.Parse(savedNations[i])];
            }
            
            
            switch(this.phase) {
            case ChampionshipPhase.GroupStage:
                string[] scores = PlayerPrefs.GetString("SavedGroupScores").Split('a');
                for(int i = 0; i < 4; i++) {
                    this.groupMembers[i] = n[i];
                    this.groupScores[i] = int.Parse(scores[i]);
                    // Removing restored members from the pool keeps later ladder draws from
                    // repeating them.
                    this.currentNations.Remove(this.groupMembers[i]);
                }
                this.currentOpponent = this.groupMembers[this.currentRound];
                break;
                
            case ChampionshipPhase.Quarter:
                scores = PlayerPrefs.GetString("SavedGroupScores").Split('a');
                for(int i = 0; i < 4; i++) {
                    this.groupMembers[i] = n[i];
                    this.groupScores[i] = int.Parse(scores[i]);
                    this.currentNations.Remove(this.groupMembers[i]);
                }
                for(int i = 0; i < 8; i++) {
                    this.quarter[i] = n[i + 4];
                }
                
                // Partner slot of the player's pair: odd positions pair with the one below and
                // even ones with the one above, e.g. 5 with 4, 2 with 3.
                currentOpponent = this.quarter[this.playerLadderPos % 2 == 1 ? this.playerLadderPos - 1: this.playerLadderPos + 1];
                break;
                
            case ChampionshipPhase.Semi:
                for(int i = 0; i < 8; i++) {
                    this.quarter[i] = n[i];
                }
                
                for(int i = 0; i < 4; i++) {
                    this.semi[i] = n[i+8];
                }
                
                currentOpponent = this.semi[this.playerLadderPos % 2 == 1 ? this.playerLadderPos - 1: this.playerLadderPos + 1];
                break;
                
            case ChampionshipPhase.Final:
                for(int i = 0; i < 8; i++) {
                    this.quarter[i] = n[i];
                }
                
                for(int i = 0; i < 4; i++) {
                    this.semi[i] = n[i+8];
                }
                
                for(int i = 0; i < 2; i++) {
                    this.final[i] = n[i+12];
                }
                
                currentOpponent = (this.playerLadderPos == 0 ? this.final[1] : this.final[0]);
                break;
            }
            
            this.currentScores = new Vector2(PlayerPrefs.GetInt("CurrentScorePlayer"),
            			PlayerPrefs.GetInt("CurrentScoreOpponent"));
            
        } else {
            UnityEngine.Debug.Log("No data saved");
        }
    }

    /// <summary>
    /// Load and CanLoadChampionship check only the flag; the other saved keys stay in PlayerPrefs.
    /// </summary>
    public static void Clear() {
        PlayerPrefs.DeleteKey("CurrentPhase");
        PlayerPrefs.SetInt("IsChampSaved", 0);
    }
    
    /// <summary>
    /// Pool must not be empty: Range(0, 0) returns 0 and indexing an empty ArrayList throws.
    /// </summary>
    public Nationality GetRandomNation() {
        int r = UnityEngine.Random.Range(0, this.currentNations.Count);
        Nationality n = (Nationality)this.currentNations[r];
        this.currentNations.Remove(n);
         
        return n;
    }

    public void StartGroup() {
        // Integer Range excludes its upper bound, so groupNum is 0 to 3, mapped to A to D.
        int groupNum = UnityEngine.Random.Range(0, 4);
        this.groupName = (groupNum == 0 ? "A" : (groupNum == 1 ? "B" : (groupNum == 2 ? "C" : "D")));

        groupMembers[0] = playerNation;
        currentOpponent = groupMembers[1] = GetRandomNation();
        groupMembers[2] = GetRandomNation();
        groupMembers[3] = GetRandomNation();
        
    }

    /// <summary>
    /// Only members scoring above the player's score plus 1 can be picked, strict comparison keeps
    /// the lowest index on ties, and no pick leaves 0, the player. Scores 3, 9, 6, 0 give first 1
    /// and second 2, so the player is out; scores 6, 3, 3, 6 pick no one, so second is drawn at
    /// random.
    /// </summary>
    public void AdvanceFromGroup() {
        int bestScore = this.groupScores[0] + 1;
        int first = 0, second = 0;
        int firstScore = bestScore, secondScore = bestScore;
        
        for(int i = 0; i < 4; i++) {
            if(this.groupScores[i] > firstScore) {
                first = i;
                firstScore = this.groupScores[i];
            }
        }
        
        for(int i = 0; i < 4; i++) {
            if(i != first && this.groupScores[i] > secondScore) {
                second = i;
                secondScore = this.groupScores[i];
            }
        }
        
        while(first == second) {
            second = UnityEngine.Random.Range(0, 4);
        }
        
        
        // Neither place is the player's, so the two qualifiers are kept as groupWinner and
        // currentOpponent.
        if(first != 0 && second != 0) {
            this.eliminated = true;
            this.groupWinner = this.groupMembers[first];
            this.currentOpponent = this.groupMembers[second];
        } else {
            // Group winners meet another group's runner-up: A's winner at 0 faces B's runner-up at
            // 1, B's winner at 4 faces A's runner-up at 5.
            switch(this.groupName) {
                case "A":
                    if(first == 0)
                        this.playerLadderPos = 0;
                    else if(second == 0)
                        this.playerLadderPos = 5;
                    break;
                case "B":
                    if(first == 0)
                        this.playerLadderPos = 4;
                    else if(second == 0)
                        this.playerLadderPos = 1;
                    break;
                case "C":
                    if(first == 0)
                        this.playerLadderPos = 2;
                    else if(second == 0)
                        this.playerLadderPos = 7;
                    break;
                case "D":
                    if(first == 0)
                        this.playerLadderPos = 6;
                    else if(second == 0)
                        this.playerLadderPos = 3;
                    break;
            }

            // Player's quarter opponent is the other qualifier from their own group.
            currentOpponent = this.groupMembers[second == 0 ? first : second];
            StartLadder();
            
        }
    }


    public void StartLadder() {
        // Ladder is constructed in such a way that matches occur 
        // in order 0-1, 2-3, 4-5 and 6-7
        quarter[this.playerLadderPos] = eliminated ? groupWinner : playerNation;
        int opponentTemp = (this.playerLadderPos % 2 == 1 ? this.playerLadderPos - 1 : this.playerLadderPos + 1);
        quarter[opponentTemp] = currentOpponent;

        Debug.Log("Player at: " + playerLadderPos); 
        
        // The six other slots take random nations from the pool.
        for(int i = 0; i < 8; i++) {
            if(i == this.playerLadderPos || i == opponentTemp) {
                continue;
            }
            
            quarter[i] = GetRandomNation();
        }
    }
    
    public void BuildSemiLadder() {
        // Ladder is also in such a way that semi games are played
        // in 0-1 and 2-3
        this.playerLadderPos /= 2;
        // An eliminated player is replaced by the last opponent, who advances instead.
        semi[this.playerLadderPos] = eliminated ? currentOpponent : playerNation;

        Debug.Log("Player at: " + playerLadderPos); 

        for(int i = 0; i < 4; i++) {
            if(i == this.playerLadderPos)
                continue;
            
            // Other semi slots take a random winner of their quarter pair.
            semi[i] = UnityEngine.Random.Range(0, 2) == 0 ? quarter[i*2] : quarter[i*2+1];
        }
        
        currentOpponent = semi[this.playerLadderPos % 2 == 1 ? this.playerLadderPos - 1: this.playerLadderPos + 1];
    }
    
    public void BuildFinalLadder() {
        // Semi slots 0-1 feed final slot 0 and 2-3 feed slot 1; the other finalist is a random
        // winner of the opposite pair.
        this.playerLadderPos /= 2;
        final[this.playerLadderPos] = eliminated ? currentOpponent : playerNation;
        
        if(playerLadderPos == 0) {
            final[1] = UnityEngine.Random.Range(0, 2) == 0 ? semi[2] : semi[3];
            currentOpponent = final[1];
        } else {
            final[0] = UnityEngine.Random.Range(0, 2) == 0 ? semi[0] : semi[1];
            currentOpponent = final[0];
        }
    }
    
    public void InitNextMatch() {
        // Range(0, 5) gives 0 to 4, so about one match in five is a free kick; StartNewMatch also
        // stores the result in Global.matchInfo.
        matchInfo = Global.StartNewMatch(playerNation, 
            currentOpponent,
            UnityEngine.Random.Range(0, 5) == 0 ? MatchInfo.MatchType.FreeKick : MatchInfo.MatchType.Penalty, 
            (int)this.phase + 1);
    }

}
