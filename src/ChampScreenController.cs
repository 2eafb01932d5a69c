/*
 * Drives the championship screen between matches. Start takes or creates the championship
 * according to Global.gameState and fills the group table, knockout ladder and next-match panels
 * for the current phase. It also builds rollOrder, the sequence of panels shown one at a time.
 * Each ContinueAction slides in the next panel, and the last one saves, prepares the next match
 * and loads the game scene. A finished championship that the player won shows the summary, pays
 * the prize and chains WinnerEvent1 and WinnerEvent2 into the winner splash.
 */
using UnityEngine;

public class ChampScreenController : MonoBehaviour
{
    public TextMesh stageTextMesh;
    public TextMesh stageTextMeshShadow;
    
    GameObject goButton;

    public Transform ladderTransform;
    public Transform groupTransform;
    public Transform nextMatchTransform;
    public Transform backToMainConfirmation;
    public Transform eliminatedOverlay;
    public Transform initOverlay;
    
    /// <summary>
    /// The panel currently placed at x 0; RollIn and RollInNext move it away before placing the
    /// next panel.
    /// </summary>
    Transform currentlyShownTransform;

    public ChampNode[] qNodes;
    public ChampNode[] sNodes;
    public ChampNode[] fNodes;
    public ChampNode cNode;

    public ChampNationSplash[] groupSplashes;
    public TextMesh[] groupScoreMeshes;
    public TextMesh groupTextMesh;

    public ChampNationSplash[] currentMatchSplashes;
    
    public CurrPhaseDisplay phaseDisplay;

    public Pulser playerNationIndicator;

    public Camera mainCam;

    ChampionshipInfo championship;
    /// <summary>
    /// Panels shown in order. rollOrderState indexes the one on screen and starts at 0, so Start
    /// always shows rollOrder[0] first.
    /// </summary>
    Transform[] rollOrder;
    int rollOrderState;
	
    public TextMesh ladderPhaseTextMesh;
    TextMesh[] initOverlayTM;

    SceneFade fader;

    public TextMesh playerScore;
    public TextMesh opponentScore;

    public Transform continueButton;
    public WinnerSplash winSplash;
    public GameObject winSplashSphere;

    public AudioSource clickSound;

    void Awake()
    {
        fader = GetComponent<SceneFade>();
        // The phase branches below write index 0 as the phase headline and index 1 as the round
        // line, so the overlay needs at least two child TextMeshes.
        initOverlayTM = initOverlay.GetComponentsInChildren<TextMesh>();
    }

    


    // Use this for initialization
    void Start()
    {
        // The loading state builds a fresh championship and loads saved data into it, and the new
        // state builds one without loading. Both reset the state to Normal, so a later visit
        // reuses Global.championship.
        if (Global.gameState == Global.GameState.ChampBeingLoaded)
        {
            championship = Global.StartNewChampionship();
            championship.Load();
            Global.gameState = Global.GameState.Normal;
        }
        else if (Global.gameState == Global.GameState.ChampNew)
        {
            championship = Global.StartNewChampionship();
            Global.gameState = Global.GameState.Normal;
        }
        else
            championship = Global.championship;
        
        goButton = GameObject.Find("GoButton");

        switch (championship.phase)
        {
            case ChampionshipInfo.ChampionshipPhase.GroupStage:

                stageTextMesh.text = stageTextMeshShadow.text = "Group stage";

                initOverlayTM[1].text = "Round " + championship.currentRound;

                // Scores are hidden in the group stage and shown only in knockout rounds.
                playerScore.renderer.enabled = opponentScore.renderer.enabled= false;
                
                HideInitOverlay();

                FillGroup();
                FillNextMatch();
                
                rollOrder = new Transform[2] { groupTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);
                
                break;

            case ChampionshipInfo.ChampionshipPhase.Quarter:
                stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "Quarter-finals!";
                initOverlayTM[1].text = "Round " + championship.currentRound;
                
                HideInitOverlay();

                
                FillGroup();
                if(championship.eliminated)
                {
                    // An eliminated player sees only the final group table.
                    rollOrder = new Transform[1] { groupTransform };
                }
                else
                {
                    // Only the first quarter-final round shows the group table again before the
                    // ladder; later rounds start at the ladder.
                    rollOrder = (championship.currentRound == 1) ? new Transform[3] { groupTransform, ladderTransform, nextMatchTransform } : new Transform[2] { ladderTransform, nextMatchTransform };
                
                    FillLadder(1);
                    FillNextMatch();

                    playerScore.text = "" + championship.roundsWon;
                    // Opponent wins are the rounds already played minus the player's wins. For
                    // example, in round 3 with 1 win this gives 3 - 1 - 1 = 1.
                    opponentScore.text = "" + (championship.currentRound - championship.roundsWon - 1);
                }
                RollIn(rollOrder[rollOrderState]);
                
                break;

            case ChampionshipInfo.ChampionshipPhase.Semi:
                stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
                initOverlayTM[1].text = "Round " + championship.currentRound;

                ladderPhaseTextMesh.text = initOverlayTM[0].text = "Semi-finals!";
                
                
                HideInitOverlay();
                
                FillLadder(2);
                FillNextMatch();

                rollOrder = new Transform[2] { ladderTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);

                break;

            case ChampionshipInfo.ChampionshipPhase.Final:
                
                stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
                initOverlayTM[1].text = "Round " + championship.currentRound;
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "Finals!";
                

                HideInitOverlay();

                FillLadder(3);
                FillNextMatch();

                rollOrder = new Transform[2] { ladderTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);
                break;

            case ChampionshipInfo.ChampionshipPhase.Finished:
                // A Finished phase does something only when the player was not eliminated. It
                // shows the summary ladder, starts the winner sequence after 3 seconds, adds 10000
                // to the player's money and saves it, then clears the stored championship.
                if (!championship.eliminated)
                {
                    stageTextMesh.text = stageTextMeshShadow.text = "Summary";
                    ladderPhaseTextMesh.text = initOverlayTM[0].text = "Summary";
                    initOverlayTM[1].text = string.Empty;

                    FillLadder(4);
                    
                    rollOrder = new Transform[1] { ladderTransform };
                    RollIn(rollOrder[rollOrderState]);

                    HideInitOverlay();

                    Vector3 conLocPos = continueButton.localPosition;
                    conLocPos.x = 16;
                    continueButton.localPosition = conLocPos;

                    Invoke("WinnerEvent1", 3.0f);

                    Global.player.moneys += 10000;
                    Global.player.Save();
                    ChampionshipInfo.Clear();
                }
                break;
            // Failed and any other phase set nothing up here; only the elimination check below
            // still runs.
            case ChampionshipInfo.ChampionshipPhase.Failed:
                break;
            default:

                break;
        }

        if(championship.eliminated)
        {
            // Negating local z brings the eliminated overlay into view; the continue button's z is
            // flipped the same way.
            eliminatedOverlay.localPosition = new Vector3(eliminatedOverlay.localPosition.x, eliminatedOverlay.localPosition.y, -eliminatedOverlay.localPosition.z);
            Helper.FlipLocalCoord(continueButton, "z");
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShowGoButton(float delay)
    {
        iTween.MoveBy(goButton, iTween.Hash("y", 5, "time", 1, "delay", delay));
    }

    void NextMatchSplash()
    {

    }

    /// <summary>
    /// Reads exactly four group members and scores, so groupSplashes, groupScoreMeshes and the
    /// championship's group arrays need at least four entries.
    /// </summary>
    void FillGroup()
    {
        groupTextMesh.text = "Group " + championship.groupName;
        for (int j = 0; j < 4; j++)
        {
            groupSplashes[j].SetNation(championship.groupMembers[j]);
            groupScoreMeshes[j].text = "" + championship.groupScores[j];
        }
    }

    void FillNextMatch()
    {
        currentMatchSplashes[0].SetNation(championship.playerNation);
        currentMatchSplashes[1].SetNation(championship.currentOpponent);
    }

    /// <summary>
    /// Levels are cumulative: level 2 fills the quarter and semi nodes, and level 4 fills every row
    /// plus the champion node. The indicator moves only to the node at playerLadderPos within the
    /// row of the requested level. Every node is then repainted, so the lines between filled rows
    /// get their colours.
    /// </summary>
    void FillLadder(int level)
    {
        Nationality[] group;
        if (level > 0)
        {
            group = championship.quarter;
            for (int i = 0; i < group.Length; i++)
            {
                qNodes[i].AddNation(group[i]);
            }
            if(level == 1)
                playerNationIndicator.MoveToAndPlay(qNodes[championship.playerLadderPos].transform.position); 
        }

        if (level > 1)
        {
            group = championship.semi;
            for (int i = 0; i < group.Length; i++)
            {
                sNodes[i].AddNation(group[i]);
            }
            if (level == 2)
                playerNationIndicator.MoveToAndPlay(sNodes[championship.playerLadderPos].transform.position); 
        }

        if (level > 2)
        {
            group = championship.final;
            for (int i = 0; i < group.Length; i++)
            {
                fNodes[i].AddNation(group[i]);
            }
            if(level == 3)
                playerNationIndicator.MoveToAndPlay(fNodes[championship.playerLadderPos].transform.position); 
        }

        if(level == 4)
        {
            cNode.AddNation(championship.playerNation);
            playerNationIndicator.MoveToAndPlay(cNode.transform.position);
        }

        foreach(ChampNode cn in qNodes)
            cn.PaintNode();
        foreach (ChampNode cn in sNodes)
            cn.PaintNode();
        foreach (ChampNode cn in fNodes)
            cn.PaintNode();
        cNode.PaintNode();
    }

    /// <summary>
    /// Instant swap used when the scene starts. The old panel is parked at x 15, keeping the new
    /// panel's y and z, and the new panel is placed at x 0.
    /// </summary>
    void RollIn(Transform t)
    {
        if (currentlyShownTransform)
        {
            currentlyShownTransform.position = new Vector3(15, t.position.y, t.position.z);
        }
        t.position = new Vector3(0, t.position.y, t.position.z);
        currentlyShownTransform = t;

    }

    /// <summary>
    /// Animated swap used by ContinueAction. Over one second the old panel moves to x -15 while the
    /// new one moves to x 0.
    /// </summary>
    void RollInNext(Transform t)
    {
        if (currentlyShownTransform)
        {
            iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, t.position.y, t.position.z), 1.0f);
        }
        iTween.MoveTo(t.gameObject, new Vector3(0, t.position.y, t.position.z), 1.0f);
        currentlyShownTransform = t;
    }

    /// <summary>
    /// On the last panel this saves the championship before calling InitNextMatch and loading
    /// GameScene. Otherwise it advances rollOrderState and slides that panel in.
    /// </summary>
    public void ContinueAction()
    {
        if (rollOrderState == rollOrder.Length - 1)
        {
            championship.Save();
            championship.InitNextMatch();
            fader.FadeOutAndLoad("GameScene");
        }
        else
            RollInNext(rollOrder[++rollOrderState]); 
    }

    /// <summary>
    /// A finished or eliminated championship exits at once and is cleared. Otherwise the
    /// confirmation panel's local z is negated, so each call toggles the panel between shown and
    /// hidden.
    /// </summary>
    public void ToggleBackToMain()
    {
        if (Global.championship.phase == ChampionshipInfo.ChampionshipPhase.Finished || Global.championship.eliminated)
            ExitAction();
        else
        {
            backToMainConfirmation.localPosition = new Vector3(backToMainConfirmation.localPosition.x, backToMainConfirmation.localPosition.y, -backToMainConfirmation.localPosition.z);
        }
    }

    /// <summary>
    /// Saves the championship so it can be resumed later; ExitAction clears it instead.
    /// </summary>
    public void SaveAndExitAction()
    {
        Global.championship.Save();
        fader.FadeOutAndLoad("MainMenu");
    }

    public void ExitAction()
    {   
        ChampionshipInfo.Clear();
        fader.FadeOutAndLoad("MainMenu");
    }

    /// <summary>
    /// When the player is eliminated, the overlay goes transparent at once and stops taking clicks.
    /// Otherwise it fades out over one second after a one-second delay, and its collider is turned
    /// off 1.5 seconds in.
    /// </summary>
    public void HideInitOverlay()
    {
        if (championship.eliminated)
        {
            iTween.FadeTo(initOverlay.gameObject, 0.0f, 0.0f);
            initOverlay.collider.enabled = false;
        }
        else
        {
            iTween.FadeTo(initOverlay.gameObject, iTween.Hash("amount", 0.0f, "delay", 1.0f, "time", 1.0f));
            Invoke("DisableOverlayCollider", 1.5f);
        }
    }

    public void DisableOverlayCollider()
    {
        initOverlay.collider.enabled = false;
    }

    /// <summary>
    /// Runs 3 seconds after a won championship opens. It slides the shown panel away, puts the
    /// player's flag on the winner sphere and calls WinnerEvent2 one second later to play the
    /// splash.
    /// </summary>
    public void WinnerEvent1()
    {
        if (currentlyShownTransform)
        {
            iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, 0, 0), 1.0f);
        }
        Nationality n = Global.championship.playerNation;
        winSplashSphere.renderer.material.mainTexture = Resources.Load("Textures/Flags/" + n.flagTextureName, typeof(Texture2D)) as Texture2D;
        winSplashSphere.transform.localRotation = Quaternion.Euler(0, 0, n.displayRotation);
        Invoke("WinnerEvent2", 1.0f);
    }

    public void WinnerEvent2()
    {
        winSplash.PlaySplash();
    }
}
