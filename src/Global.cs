/*
 * Static game-wide state: the fixed nation table, the player's profile, the current championship
 * and match, and the shop status kept in PlayerPrefs. StartNewChampionship and StartNewMatch
 * create those objects and store them here, where other code reads them.
 */
using UnityEngine;

public class Global {
    public enum GameState : int { FreeFree, FreePenalty, ChampNew, ChampBeingLoaded, Normal, Finished }
    
    /// <summary>
    /// Each constructor call takes the next currentNationNum, so num equals the array index, 0 to
    /// 15; Save and Load store num and read Global.nations[num].
    /// </summary>
    public static Nationality[] nations = new Nationality[] {
        new Nationality("Poland", "pl", "polandtxtr", 36.0f, Color.red),
        new Nationality("Ukraine", "uk", "ukaraina", 36.0f, Color.yellow),
        new Nationality("Spain", "es", "hiszpania", 352.0f, Color.red),
        new Nationality("Netherlands", "nl", "niderlandy", 36.0f, Color.black),
        new Nationality("Germany", "de", "niemcy", 36.0f, Color.white),
        new Nationality("Italy", "it", "wlochy", 36.0f, Color.white),
        new Nationality("England", "gb_eng", "anglia", 351.0f, Color.white),
        new Nationality("Russia", "ru", "rosja", 36.0f, Color.red),
        new Nationality("Croatia", "hr", "chorwacja", 345.0f, Color.blue),
        new Nationality("Greece", "gr", "grecja", 248.0f, Color.white),
        new Nationality("Portugal", "pt", "portugalia", 296.0f, Color.red),
        new Nationality("Sweden", "se", "szwecja", 293.0f, Color.yellow),
        new Nationality("Denmark", "dk", "dania", 351.0f, Color.red),
        new Nationality("France", "fr", "francja", 36.0f, Color.white),
        new Nationality("Czech\nRepublic", "cz", "czechy", 358.0f, Color.red),
        new Nationality("Republic\nof Ireland", "ie", "irlandia", 36.0f, Color.white),
    };

    /// <summary>
    /// Declared after nations, so this initializer runs once the table is built and sets the
    /// counter back to 0.
    /// </summary>
    public static int currentNationNum = 0;
    
    public static ChampionshipInfo championship;
    /// <summary>
    /// Created during static initialization, so saved money and upgrades load on first use of
    /// Global.
    /// </summary>
    public static Player player = new Player();
    public static MatchInfo matchInfo;
    
    public static GameState gameState = GameState.ChampNew;
    
    /// <summary>
    /// Read once when Global is first used; UpdateCashStatus keeps this field and PlayerPrefs in
    /// step.
    /// </summary>
    public static int cashStatus = PlayerPrefs.GetInt("CashShopStatus");
    public static int jumpedToShopFromScene = -1;
    
    public static ChampionshipInfo StartNewChampionship() {
        ChampionshipInfo cI = new ChampionshipInfo();
        championship = cI;
        return cI;
    }
    
    /// <summary>
    /// Same flag that ChampionshipInfo.Load checks and Clear resets.
    /// </summary>
    public static bool CanLoadChampionship() {
        return PlayerPrefs.GetInt("IsChampSaved") == 1;
    }

    public static MatchInfo DebugMatch() {
        
        // The short constructor gives a tier 1 penalty match between the first two nations.
        MatchInfo m = new MatchInfo();
        matchInfo = m;
        return m;
    }
    
    public static MatchInfo StartNewMatch(Nationality n1, Nationality n2, MatchInfo.MatchType type, int tier) {
        MatchInfo m = new MatchInfo(n1, n2, type, tier);
        matchInfo = m;
        return m;
    }
    
    public static void UpdateCashStatus(int newStatus) {
        Global.cashStatus = newStatus;
        PlayerPrefs.SetInt("CashShopStatus", newStatus);
        PlayerPrefs.Save();
    }
}
