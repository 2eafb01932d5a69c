/*
 * Drives the animated main menu and sends the player on to the other scenes. On start the white
 * bar slides in, the circle grows and is then parented to the bar, the background plane fades out,
 * and after one second the current button group rolls in. Each menu is an array of objects:
 * SwitchTo rolls the current array out, swaps in another array, spins the bar and changes the
 * title, and then rolls the new array in. readyForInput is cleared whenever a roll starts, and
 * Ready sets it again only when the last item of a roll-in has finished. The action methods set
 * Global.gameState where the next scene needs it, then fade out and load that scene.
 */
using UnityEngine;

/// <summary>
/// Controls the main menu. Lots of buttons naming.
/// </summary>
public class MMController : MonoBehaviour
{
    public GameObject mainBar; //white cylinder
    public GameObject circle;
    public GameObject ball;
    public GameObject plane; //background plane
    public GameObject stadion;

    public bool readyForInput = false; //allows "roll in" before interacting
    public bool canLoad;

    private string newTitleText;
    private SceneFade fader;
    public AudioSource clickSound;
    public GameObject[] main;
    public GameObject[] freeMode;
    public GameObject[] champMode;
    public GameObject[] currentMenu;
    float menuOffset = -20f;
    public TextMesh title;

    void Awake()
    {
        // Read once on wake, but LoadChampAction checks it again, so a click that somehow reaches
        // the load button still cannot load when there is no save.
        canLoad = Global.CanLoadChampionship();

        //desactivate the "load" button if we don't have any saved data!
        if (!canLoad)
        {
            // champMode[1] is the load entry: every direct child loses its renderer, and its
            // collider if it has one, so the entry can be neither seen nor clicked.
            foreach (Transform t in champMode[1].transform)
            {
                t.renderer.enabled = false;
                if (t.collider) t.collider.enabled = false;
            }
        }

        fader = GetComponentInChildren<SceneFade>();
        // Any championship left over from an earlier visit is dropped each time the menu loads.
        Global.championship = null;
        // main[4] is always hidden and made unclickable, whatever the save state.
        foreach (Transform t in main[4].transform)
        {
            if (t.renderer) t.renderer.enabled = false;
            if (t.collider) t.collider.enabled = false;
        }
    }

	void Start()
    {
        currentMenu = main;

        readyForInput = false;

        // MoveFrom starts the bar at x 40 and eases it back to where it was placed; when it lands,
        // ParentifyCircle runs here so the circle follows the bar's later spins.
        iTween.MoveFrom(mainBar, iTween.Hash("x", 40, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ParentifyCircle", "oncompletetarget", gameObject));
        iTween.ScaleFrom(circle, iTween.Hash("x", 0.05, "y", 0.05, "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeTo(plane, iTween.Hash("amount", 0f, "time", 2f, "delay", 2f));
        // The one-second wait lets the bar arrive before the buttons start to move.
        Invoke("RollIn", 1);
    }

    void Update()
    {

    }

    #region private methods

    void ParentifyCircle()
    {
        circle.transform.parent = mainBar.transform;
    }

    /// <summary>
    /// Sets wether input can be accepted or not
    /// </summary>
    void Ready()
    {
        readyForInput = true;
    }


    void RollOut()
    {
        readyForInput = false;
        for (int i = 0; i < currentMenu.Length; i++)
        {
            // Each item slides 15 left, staggered by i/5 s. With no oncompletetarget, iTween sends
            // Reset to the moved object itself.
            iTween.MoveBy(currentMenu[i], iTween.Hash("x", -15, "time", 1f, "delay", i / 5.0f, "oncomplete", "Reset"));
        }
    }

    void RollIn()
    {
        readyForInput = false;
        // currentMenu must hold at least one object. Every item except the last moves here, and
        // only the last one carries the Ready callback. With 5 items the last starts at 0.5 + 4/5
        // = 1.3 s and finishes at 2.3 s, so input returns then.
        for (int i = 0; i < currentMenu.Length - 1; i++)
        {
            iTween.MoveBy(currentMenu[i], iTween.Hash("x", menuOffset, "time", 1f, "delay", 0.5f + i / 5.0f, "easetype", iTween.EaseType.easeOutBack));
        }
        iTween.MoveBy(currentMenu[currentMenu.Length - 1], iTween.Hash("x", menuOffset, "time", 1f, "delay", 0.5f + (currentMenu.Length - 1) / 5.0f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "Ready", "oncompletetarget", gameObject));
    }

    void SpinStop()
    {
        Debug.Log("Spin stopped");
        // Snaps the bar back to zero rotation once the spin ends.
        mainBar.transform.rotation = Quaternion.identity; //have to get it flush after spin
    }

    /// <summary>
    /// Changes the current screen
    /// </summary>
    void SwitchTo(string menu)
    {
        // Roll-out and roll-in start in the same call on different arrays. The new group waits 0.5
        // s, so it trails the old one.
        RollOut(); //exit current menu

        // An unknown name leaves currentMenu unchanged, so the same group rolls out and back in,
        // with no spin or title change.
        switch (menu)
        {
            case "Main":
                currentMenu = main; //new menu is main menu
                RotateAndChangeText(2.25f, string.Empty); //change text
                break;

            case "Free":
                currentMenu = freeMode;
                RotateAndChangeText(3.0f,  "Free Mode");
                break;

            case "Champ":
                currentMenu = champMode;
                RotateAndChangeText(3.0f, "Championship");
                break;
        }

        RollIn();
    }

    void RotateAndChangeText(float time, string newText)
    {
        // iTween's RotateBy counts in full turns, so this makes one full turn about x. It lasts
        // 2.25 s back to the main menu and 3 s into a sub-menu.
        iTween.RotateBy(mainBar, iTween.Hash("x", 1f, "time", time, "oncomplete", "SpinStop", "oncompletetarget", gameObject));
        newTitleText = newText;
        Invoke("ChangeTitle", 0.25f); //change title when the text is at the top center
    }

    void ChangeTitle()
    {
        title.text = newTitleText;
    }

    #endregion
    #region main menu methods

    void ChampAction()
    {
        SwitchTo("Champ");
    }

    void FreeAction()
    {
        SwitchTo("Free");
    }

    void BackAction()
    {
        SwitchTo("Main");
    }

    void ShopAction()
    {
        fader.FadeOutAndLoad("ShopScene");
    }


    void AboutAction()
    {
        fader.FadeOutAndLoad("AboutScene");
    }
    
    #endregion
    #region free mode methods

    void FreeKickAction()
    {
        // The mode is stored before the scene change because the nation pick scene reads it to
        // choose its flow.
        Global.gameState = Global.GameState.FreeFree;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    void PenaltyKickAction()
    {
        Global.gameState = Global.GameState.FreePenalty;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    #endregion
    #region champmode methods

    void NewChampAction()
    {
        Global.gameState = Global.GameState.ChampNew;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    void LoadChampAction()
    {
        if (canLoad)
        {
            Global.gameState = Global.GameState.ChampBeingLoaded;
            fader.FadeOutAndLoad("ChampionshipScene");
        }
    }

    
    void HelpAction()
    {
        fader.FadeOutAndLoad("HelpScene");
    }

    void PremiumAction()
    {
        fader.FadeOutAndLoad("CashShopScene");
    }

    #endregion
}
