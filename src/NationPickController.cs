/*
 * Runs the nation pick screen. NationPickButton forwards a click to the scene's controller by
 * method name, and each flag node passes itself to SelectNation. The controller works in two
 * phases. In the free modes the player picks their nation and then an opponent, and the match
 * starts in GameScene. In a new championship the first pick stores the player's nation and loads
 * ChampionshipScene at once. The Pulser marks the chosen flag, and the shared uniform material
 * shows the chosen kit.
 */
using UnityEngine;

public class NationPickButton : MonoBehaviour
{	
	/// <summary>
	/// Must name a method of NationPickController, such as BackAction or ContinueAction;
	/// MonoBehaviour.Invoke also reaches private methods.
	/// </summary>
	public string methodName;	//the action it does
	private NationPickController control; //to send this button's own method name
	private float initialX;
	
	
    void Start()
	{
		// Takes the first controller found in the scene; with none, indexing the empty result
		// throws.
		control = FindSceneObjectsOfType(typeof(NationPickController))[0] as NationPickController;
		initialX = transform.localPosition.x;
	}
	
	void Update()
	{
	    
	}
	
	
	/// <summary>
	/// Puts the button back at its starting x, undoing any sideways move.
	/// </summary>
	void Reset () {
		transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
	}

	
	void OnMouseDown()
	{		
        if (control)
            control.Invoke(methodName, 0);
    }
}

public class NationPickController : MonoBehaviour {

    public NationPickNode[] nodes;
    public Pulser pulser;
    public Nationality selectedNation;
    public Nationality playerNation;
    public Vector3 playerNationNodePosition;
    bool nationSelected;
    public Material uniformMaterial;
    public Transform continueButton;

    public TextMesh nameMesh;
    public TextMesh title;
    public TextMesh modeTitle;

    public TextMesh backText;
    public TextMesh continueText;

    bool pickingPlayer;
    SceneFade fader;

    
    public GameObject premiumShopButton;


	void Start () {
        fader = GetComponentInChildren<SceneFade>();
        // Nodes 0 and 1 are painted without a bounds check, so at least two nodes and two nations
        // are required. The loop stops at the shorter array, so extra nodes stay blank and extra
        // nations are not shown.
        nodes[0].PaintNation(Global.nations[0], this);
        nodes[1].PaintNation(Global.nations[1], this);
        
        for (int i = 2; i < Global.nations.Length && i < nodes.Length; i++)
        {
            nodes[i].PaintNation(Global.nations[i], this);
        }
        pickingPlayer = true;
        // The kit stays blank until a nation is chosen.
        uniformMaterial.mainTexture = null;

        if (Global.gameState == Global.GameState.ChampNew)
        {
            continueText.text = "Play!";
            modeTitle.text = " New\nChampionship";
        }

        premiumShopButton.collider.enabled = false;
        premiumShopButton.renderer.enabled = false;
	}
	
	void Update () {
	    
	}

    public void ApplyTexture()
    {
        // A nation with no texture name logs a warning and clears the kit.
        if (selectedNation.uniformTextureName != null)
            uniformMaterial.mainTexture = Resources.Load("Textures/Uniforms/" + selectedNation.uniformTextureName, typeof(Texture2D)) as Texture2D;
        else
        {
            Debug.LogWarning("No uniform texture for " + selectedNation.name);
            uniformMaterial.mainTexture = null;
        }
    }

    public void SelectNation(NationPickNode npnode)
    {
        nationSelected = true;
        selectedNation = npnode.nation;
        ApplyTexture();
        nameMesh.text = selectedNation.name;
        pulser.MoveToAndPlay(npnode.transform.position);

        // Only the player's node position is kept, so Back can later return the pulser to it.
        if(pickingPlayer) 
            playerNationNodePosition = npnode.transform.position;
    }

	private void BackAction()
    {
        if (!pickingPlayer)
        {
            BackToPickingPlayer();
        }
        else
        {
            fader.FadeOutAndLoad("MainMenu");
        }
    }

    private void PickOpponent()
    {
        // The opponent must be picked anew; ContinueAction does nothing until a flag is clicked.
        pickingPlayer = false;
        nationSelected = false;
        pulser.Reset();
        uniformMaterial.mainTexture = null;
        title.text = "Choose your opponent";
        nameMesh.text = string.Empty;
        continueText.text = "Play!";
 
    }

    private void BackToPickingPlayer()
    {
        pulser.MoveToAndPlay(playerNationNodePosition);
        pickingPlayer = true;
        // Set to true because the player's earlier choice is restored, so Continue works at once.
        nationSelected = true;
        selectedNation = playerNation;
        ApplyTexture();
        title.text = "Choose your nation";
        nameMesh.text = playerNation.name;
        continueText.text = "Next";
    }

    private void ContinueAction() 
    {
        if (nationSelected)
        {
            if (pickingPlayer)
            {
                // A new championship skips the opponent phase; Global.player.currentNation carries
                // the pick into the next scene.
                if (Global.gameState == Global.GameState.ChampNew)
                {
                    Global.player.currentNation = selectedNation; //let championship controller know
                    fader.FadeOutAndLoad("ChampionshipScene");
                }
                else
                {
                    playerNation = selectedNation;
                    pickingPlayer = false;
                    PickOpponent();
                }
            }
            else
            {
                // Any mode other than FreeFree yields a penalty match.
                Global.StartNewMatch(playerNation, selectedNation, (Global.gameState == Global.GameState.FreeFree ? MatchInfo.MatchType.FreeKick : MatchInfo.MatchType.Penalty), 0);
                fader.FadeOutAndLoad("GameScene");
            }
        }
    }
}
