/*
 * Runs one match of kicks and, in championship mode, the opponent's simulated replies. Awake picks
 * the match data and records the ball's offsets to the camera anchor and player model; Start uses
 * them to place everything around the chosen ball spot. A kick moves through the BallState values:
 * the first Fire call starts an aim meter, the second launches a simulation ball, and two seconds
 * later the real ball flies. BallFinish scores the kick once, whether it is reached from a
 * timeout, a position check or keeper contact. Later steps are scheduled with Invoke by method
 * name, so ResetShot and ReplayLast cancel pending calls to keep an old shot from acting on a new
 * one.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    private SceneFade fader;
	protected int delay = 2;
	
	/// <summary>
	/// Current phase of the kick. Fire, BallFinish, ResetShot and ReplayLast all branch on it, and
	/// reset and replay refuse to act while it is Fired.
	/// </summary>
	protected BallState state;
    protected BallFinishType currentBallFinish;

    public BallController ball;
    public SimulationBallController sim;
    public KeeperController keeper;
    public MainShotSettings shotSett;
    public WindController wind;
    public Camera replayCam;
	public Camera mainCam;
	public CameraRotationController camController;
    public ShotSuccessController shotSuccess;

    private ShotInfo shotInfo;
    
    /// <summary>
    /// Counts finished kicks and is incremented only in BallFinish, as goals is for scored ones.
    /// </summary>
    public int totalBalls;
    public int goals;

    public Animation playerModel;
    public Material playerModelUniform;
    public Material keeperModelUniform;
    public Material playerSocks;
    public Material keeperSocks;

    private float distanceFromGoal;
    public GoalSplashController goalSplash;
    public MissSplashController missSplash;
    public DefSplashController defSplash;
    public Transform penaltyBallPoint;
    public Transform freeKickArea;
    /// <summary>
    /// Spot chosen in Start; both the real and the simulation ball are placed here.
    /// </summary>
    private Vector3 ballPoint;

    /// <summary>
    /// Captured in Awake before Start moves the ball, so the camera anchor and player model keep
    /// their scene spacing wherever the ball ends up.
    /// </summary>
    private Vector3 ballToCamOffset;
    private Vector3 ballToPlayerOffset;
    
    private MatchInfo matchInfo;
    public WallController wall;
    
    public TextMesh[] stats;
    public TextMesh[] scores;
    public Material[] flagMaterial;
    
    /// <summary>
    /// Time scale while a replay runs; StopReplay and ResetShot put it back to 1.
    /// </summary>
    private float replaySpeed = 0.5f;
    
    /// <summary>
    /// Set after the first finished kick and not cleared anywhere in this class.
    /// </summary>
    private bool isReplayAvailable;
    public GameUIButton[] menuButtons;
    /// <summary>
    /// Holds the launch timestamp from Fire until SimBallFinished turns it into a duration.
    /// </summary>
    private float flightTime;

    public AudioSource whistle;
    public AudioSource ballHitSound;
    public AudioSource ballDefendSound;
    public AudioSource ballGateSound;
    public AudioSource clickSound;
    public Vector3 ballHitKeeperPos;

    public Transform exitOverlay;
    public Transform cashShopOverlay;
    public Transform cashShopButton;
    public Transform opponentTurnOverlay;
    public TextMesh opponentShotResult;
    
    /// <summary>
    /// Cleared while the opponent's turn plays; the kick, reset and replay actions ignore presses
    /// until HideOpponentOverlay sets it again.
    /// </summary>
    private bool inputReady = true;
    
    private bool champMode;
    public TextMesh ballNumTextMesh;
    
    /// <summary>
    /// Match length in balls; it grows by five each time the score is level when this count is
    /// reached.
    /// </summary>
    private int maxBalls = 5;
    public EndgameOverlayController endgameOverlay;
    public TieTextController tieTextController;
    public Renderer fieldRenderer;
    
    /// <summary>
    /// Runs before Start, so the offsets come from the scene layout. Without match data set
    /// elsewhere, a debug match is used.
    /// </summary>
    private void Awake(){
        ballToCamOffset = ball.transform.position - camController.anchor.transform.position;
        ballToPlayerOffset = ball.transform.position - playerModel.transform.position;
        
        if (Global.matchInfo == null) {
            matchInfo = Global.DebugMatch();
        } else {
            matchInfo = Global.matchInfo;
        }
        
        champMode = !(Global.championship == null);
    }
    
	private void Start(){		

        // Only children that have a renderer or collider are touched, so the cash shop button can
        // be neither seen nor clicked.
        foreach (Transform t in cashShopButton) {
            if (t.renderer) {
                t.renderer.enabled = false;
            }
            if (t.collider) {
                t.collider.enabled = false;
            }
        }

        // Cancel/next and replay start disabled; Fire and BallFinish enable them.
        menuButtons[1].SetEnabled(false);
        menuButtons[2].SetEnabled(false);
        
        fader = GetComponent<SceneFade>();
        
        // Free kicks get a random spot, penalties the fixed penalty point, and any other type
        // keeps the ball where the scene put it.
        switch (matchInfo.matchType) {
        	case MatchInfo.MatchType.FreeKick:
        		RandomFreeKickPosition();
        		break;
        	case MatchInfo.MatchType.Penalty:
        		ballPoint = penaltyBallPoint.position;
        		break;
        	default:
        		ballPoint = ball.transform.position;
        		break;
        }
        
		ball.transform.position = ballPoint;
		sim.transform.position = ballPoint;
		// Measured to the keeper, not the goal line; it sets the camera distance and goes into
		// every ShotInfo.
		distanceFromGoal = Vector3.Distance(ball.transform.position, keeper.transform.position);
        camController.ChangeAnchorPos(ball.transform.position - ballToCamOffset, distanceFromGoal);
        playerModel.transform.position = ball.transform.position - ballToPlayerOffset;
        
        if (matchInfo.matchType == MatchInfo.MatchType.FreeKick) {
            Vector3 origPos = wall.transform.position;
        	float y = origPos.y;

            // The result is used directly as the wall's world position, not as an offset from the
            // keeper. For example, ball at (2,0,-20) and keeper at the origin put the wall at
            // (1.8, y, -18), facing along that vector while the camera faces the opposite way.
            Vector3 preOrigin = (ballPoint - keeper.transform.position) * 0.9f;
            wall.transform.rotation = Quaternion.LookRotation(preOrigin);
            camController.ChangeRotation(Quaternion.LookRotation(-preOrigin));
            preOrigin.y = y;
            wall.transform.position = preOrigin;
            wall.ChangeMemberNum(5);
        } else {
            wall.enabled = false;
        }
        
        // A null texture name clears the uniform texture instead of loading one.
        if (matchInfo.player.uniformTextureName == null) {
            playerModelUniform.mainTexture = null;
        } else {
            playerModelUniform.mainTexture = Resources.Load("Textures/Uniforms/" + matchInfo.player.uniformTextureName, typeof(Texture2D)) as Texture2D;
        }
        playerSocks.color = matchInfo.player.sockColor;
        if (matchInfo.opponent.uniformTextureName == null) {
            keeperModelUniform.mainTexture = null;
        } else {
            keeperModelUniform.mainTexture = Resources.Load("Textures/Uniforms/" + matchInfo.opponent.uniformTextureName, typeof(Texture2D)) as Texture2D;
        }
        keeperSocks.color = matchInfo.opponent.sockColor;
        playerModel.Play("idle");
        
        // SwapLocalZ negates a panel's local z and works as a show/hide toggle, so only one of the
        // two panels is flipped here, depending on the mode.
        if (champMode) {
            SwapLocalZ(stats[0].transform.parent);
        } else {
            SwapLocalZ(scores[0].transform.parent);
        }
        
        flagMaterial[0].mainTexture = Resources.Load("Textures/Flags/" + matchInfo.player.flagTextureName, typeof(Texture2D)) as Texture2D;
        flagMaterial[1].mainTexture = Resources.Load("Textures/Flags/" + matchInfo.opponent.flagTextureName, typeof(Texture2D)) as Texture2D;
        
        ballNumTextMesh.text = "BALL 1";
        
        // The overlay and all of its children start fully transparent so the later FadeTo can
        // bring them in.
        opponentTurnOverlay.renderer.material.color = new Color(0,0,0,0);
        foreach (Transform t in opponentTurnOverlay) {
            Color col = t.renderer.material.color;
            col.a = 0;
            t.renderer.material.color = col;
        }
        
	}
	
	private void StopPlayer() {
	    playerModel.Stop();
	}
	
	/// <summary>
	/// Two presses per kick. The first, in Setup, aims and starts the meter. The second, in Firing,
	/// applies the meter's error and launches. Presses in any other state do nothing.
	/// </summary>
	public void Fire() {
		if (state == BallState.Setup) {

			wind.PauseWind();
			
			shotInfo = CreateShotInfo();
			shotInfo.distanceToGoal = distanceFromGoal;
			
			// Meter speed is difficulty × 3 / (control level + 1). For example, difficulty 2 at
			// upgrade level 1 gives 3, and higher upgrade levels slow the meter.
			shotSuccess.ChangeSpeed(shotInfo.difficulty * 3f / (Global.player.upgradeControlLevel + 1f));
		    shotSuccess.Toggle(true, false);
		    state = BallState.Firing;
		    
		    ball.ReadyToFire(true);
		    
		    menuButtons[1].EnableWithText("Cancel");
		    menuButtons[0].ChangeText("FIRE!");

		} else if (state == BallState.Firing) {
		    shotSuccess.Toggle(false, false);
		    // The error is applied once, before both the simulation and the real ball use the same
		    // ShotInfo.
		    shotInfo.AdjustByError(shotSuccess.GetError());

		    state = BallState.Fired;
			
		    sim.transform.position = ball.transform.position;
		    sim.Fire(shotInfo);  //Simulate to spawn keeper and get time to reach goal.
		    Invoke("SimulationEnd", 2.0f);  //Wait until simulation's done
		    
		    playerModel.Play("kick");
		    // Returns the player to idle once the kick clip has played out.
		    Invoke("FadeAnimToIdle", playerModel.GetClip("kick").length);
		    
		    menuButtons[0].SetEnabled(false);
            menuButtons[1].SetEnabled(false);
            menuButtons[2].SetEnabled(false);
		    
		    // Stores the launch time here; SimBallFinished subtracts it later to get the flight
		    // time.
		    flightTime = Time.time;
		    
		    whistle.Play();
		}
	}
	
	/// <summary>
	/// Arms two fallbacks that score a miss: a 5 s timeout and a 1 s check that the ball has moved
	/// forward. BallFinish cancels both.
	/// </summary>
	private void SimulationEnd() {

		Invoke("ShotTimeout", 5.0f);

		FireForReal(); //Run the ball the "normal" way.
		Invoke("CheckBallPosition", 1);
	}
	
	public void BallFinish(BallFinishType finishType) {
	    // Only the first finishing callback counts. State becomes Finished, so later timeouts or
	    // collisions are ignored.
	    if (state == BallState.Fired) {
    		CancelInvoke("ShotTimeout");
    		CancelInvoke("CheckBallPosition");

    		totalBalls++;
    		state = BallState.Finished;
 
    		// A miss after the keeper touched the ball is counted as Defended.
    		if (finishType == BallFinishType.Miss && keeper.gotHitByBall) {
    		    finishType = BallFinishType.Defended;
    		}
    		
    		switch (finishType) {
    			case BallFinishType.None:
    				break;
    			case BallFinishType.Miss:
    				missSplash.PlaySplash();
    				matchInfo.ballsMissed++;
    				break;
    			case BallFinishType.Goal:
    				goals++;
    				matchInfo.ballsGoal++;
    				goalSplash.PlaySplash();
    				break;
    			case BallFinishType.Defended:
    				matchInfo.ballsDefended++;
    				defSplash.PlaySplash();
    				break;
    			case BallFinishType.Other:
    				break;
    		}
    		
    		UpdateStats();
    		
    		scores[0].text = string.Empty + matchInfo.ballsGoal;
    
    		MakeReplayAvailable();
		    menuButtons[1].EnableWithText("Next Ball");
		    
		    // In championship mode input is locked. The overlay fades to 0.8 over 1 s after a 2 s
		    // delay, and the result text shrinks to near zero so it can grow back. The opponent
		    // shot at 3.1 s comes just after the fade ends at 3 s.
		    if (champMode) {
		        inputReady = false;
                
                SwapLocalZ(opponentTurnOverlay);
		        iTween.FadeTo(opponentTurnOverlay.gameObject, iTween.Hash("amount", 0.8f, "time", 1f, "delay", 2f));
                
                opponentShotResult.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		        
		        Invoke("OpponentShot", 3.1f);
		    }
		    
		    ResetSettings();
		
	    }
	}
	
	/// <summary>
	/// Refused while the ball is in flight. After a replay or a finished kick, it also restores the
	/// scene for the next kick.
	/// </summary>
	public void ResetShot() {
	    if (state != BallState.Fired) {
	        Debug.Log("GC: Reset");
    	    
    	    camController.Reset(false);
    
    		// Must read state before it is set to Setup below. The argument is true only when
    		// leaving Finished or Replay.
    		wind.ResumeWind(state != BallState.Firing && state != BallState.Setup);
    		
    		playerModel.Play("idle");
    		
    		shotSuccess.Toggle(false, true);
    		
    		state = BallState.Setup;
    
    		Time.timeScale = 1;
    
    		ball.BallReset();
    		ball.ReadyToFire(false);
    	    sim.BallReset();
    		sim.transform.position = ball.transform.position;
    		keeper.Reset(true);
    		
    		// Cancels the pending calls so a timeout or a delayed replay launch from the previous
    		// shot cannot finish or fire the next one.
    		CancelInvoke("ShotTimeout");
    		CancelInvoke("CheckBallPosition");
    		CancelInvoke("FadeAnimToIdle");
    		CancelInvoke("FireWithoutCam");
    		goalSplash.CancelInvoke("CamShake");
    
    		menuButtons[0].EnableWithText("Ready");
		    menuButtons[1].SetEnabled(false);
		}
	}
	
	/// <summary>
	/// Replays the stored ShotInfo at replaySpeed. Invoke runs on scaled time, so at 0.5 the 2 s
	/// launch delay takes about 4 real seconds.
	/// </summary>
	public void ReplayLast() {
		if (state != BallState.Fired) {
		    Debug.Log("GC: Replay");
		    CancelInvoke("FadeAnimToIdle");
		    CancelInvoke("ShotTimeout");
		    
		    camController.Reset(true);
		    
    		ball.BallReset();
    
    		Time.timeScale = replaySpeed;
    
    		state = BallState.Replay;
    		
    		Invoke("FireWithoutCam", 2.0f); //Runs ball per shotInfo.
    		
    		mainCam.enabled = false;
    		replayCam.enabled = true;
    		
    		playerModel.Stop();
    		playerModel.Play("kick");
    		
    		keeper.Reset(false);
    		// Passes the stored flight time directly, while the live shot passed it with 1.5
    		// added.
    		keeper.MoveToShotPosition(shotInfo.flightTime);
		}
	}
	
	/// <summary>
	/// State is Replay here, not Fired, so the ResetShot call goes through.
	/// </summary>
	public void StopReplay() {
		Time.timeScale = 1;
		replayCam.enabled = false;
		mainCam.enabled = true;
	
		ResetShot();
	}
	
	private void OpponentShot() {
	  
	    bool won;
	    if (matchInfo.matchType == MatchInfo.MatchType.Penalty) {
	        // Random.Range with ints excludes its maximum, so the opponent scores one time in
	        // three on penalties and one in four otherwise.
	        won = Random.Range(0, 3) == 0;
	    } else {
            won = Random.Range(0, 4) == 0;
	    }
	    
	    if (won) {
	        opponentShotResult.renderer.material.color = Color.red;
	        opponentShotResult.text = "SCORED!";
	        scores[1].text = (matchInfo.opponentGoals += 1) + string.Empty;
	    } else {
	        opponentShotResult.renderer.material.color = Color.green;
	        opponentShotResult.text = "MISSED!";
	    }
	    
	    // Grows from the near-zero scale set in BallFinish, overshooting a little before settling.
	    iTween.ScaleTo(opponentShotResult.gameObject, iTween.Hash("x", 0.013f, "y", 0.013f, "z", 0.013f, "time", 2f, "easetype", iTween.EaseType.easeOutBack));
	    
	    Invoke("FadeOutOpponentOverlay", 3);
	}
	
	private void FadeOutOpponentOverlay(){
	    iTween.FadeTo(opponentTurnOverlay.gameObject, 0f, 1f);
	    Invoke("HideOpponentOverlay", 1);
	}
	
	/// <summary>
	/// Ends the opponent's turn and decides whether the match goes on. When the ball count reaches
	/// maxBalls with the goals level, five balls are added; for example, 3–3 after 5 balls sets
	/// maxBalls to 10 and shows "BALL 6". An unequal score at that point ends the match.
	/// </summary>
	private void HideOpponentOverlay(){
	    inputReady = true;
	    SwapLocalZ(opponentTurnOverlay);
	    
	    int total = matchInfo.TotalBalls();
	    
	    if (total == maxBalls) {
	        if (matchInfo.ballsGoal == matchInfo.opponentGoals) {
	            maxBalls += 5;
	            
	            tieTextController.PlayTie(maxBalls);
	            ballNumTextMesh.text = "BALL " + (total + 1);
	            
	        } else {
	            FinishGame();
	        }
	    } else {
	        ballNumTextMesh.text = "BALL " + (total + 1);
	    }
	}
	
	public void ResetSettings() {
		ball.settings.ResetSettings();
	}
	
	private void ShotTimeout() {
	    Debug.Log("GC: ShotTimeout");
		BallFinish(GameController.BallFinishType.Miss);
	}
	
	/// <summary>
	/// Only the miss path is taken here. If the ball has moved, the timeout and collisions remain
	/// to finish the kick.
	/// </summary>
	private void CheckBallPosition() {
		if (!ball.HasMovedForward()) {
			BallFinish(GameController.BallFinishType.Miss);
		}
	}
	
	/// <summary>
	/// Replay launch without the camera move or hit sound that FireForReal adds.
	/// </summary>
	private void FireWithoutCam() {
		ball.Fire(shotInfo);
	}
	
	private void FireForReal() {
		ball.Fire(shotInfo);
		
	    camController.MoveOnShot();
	    
	    ballHitSound.Play();
	}
	
	/// <summary>
	/// Takes a snapshot at the first Fire press: aim direction, power, spin, distance and current
	/// wind.
	/// </summary>
	private ShotInfo CreateShotInfo() {
		return new ShotInfo(ball.transform.position,
												shotSett.GetDirection(),
												shotSett.angleIndicator.power,
												shotSett.GetSpinAngle(),
												distanceFromGoal,
												wind.GetWindMods());
	}
	
	private void FadeAnimToIdle(){
	    playerModel.CrossFade("idle", 2);
	}
	
	/// <summary>
	/// Each axis on its own takes a random sign times a random fraction of the area's scale, so the
	/// spot lies within ±scale of the area's centre. For example, scale.x 10, sign −1 and value 0.3
	/// give centre − 3.
	/// </summary>
	private void RandomFreeKickPosition() {
		ballPoint = new Vector3(freeKickArea.position.x + (Random.Range(0, 2) == 0 ? -1 : 1) * Random.value * freeKickArea.localScale.x,
								freeKickArea.position.y,
		                        freeKickArea.position.z + (Random.Range(0, 2) == 0 ? -1 : 1) * Random.value * freeKickArea.localScale.z);
	}
	
	public void SimBallFinished() {
	    // Turns the stored launch time into seconds since the second Fire press.
	    flightTime = Time.time - flightTime;
	    
	    Debug.Log("FLIGHT: " + flightTime);
        shotInfo.flightTime = flightTime;
        keeper.MoveToShotPosition(shotInfo.flightTime + 1.5f); //Keeper stance freeze time
	}
	
	private void UpdateStats() {
		stats[0].text = string.Empty + matchInfo.ballsGoal;
		stats[1].text = string.Empty + matchInfo.ballsDefended;
		stats[2].text = string.Empty + matchInfo.ballsMissed;
	}
	
	private void MakeReplayAvailable() {
	    isReplayAvailable = true;
	    menuButtons[2].EnableWithText("Replay");
	}
	
	private void KickAction() {
	    if (inputReady) {
	        clickSound.Play();
		    Fire();
		}
	}
	
	private void ResetAction() {
	    if (inputReady) {
	        clickSound.Play();
		    ResetShot();
		}
	}
	
	private void ReplayAction() {
	    if (inputReady && isReplayAvailable) {
	        clickSound.Play();
	        if (state == BallState.Replay) {
	            StopReplay();
	        } else {
	            ReplayLast();
	        }
	    }
	}
	
	/// <summary>
	/// Negating z shows or hides the exit overlay. The game is paused whenever the new z is zero or
	/// positive, and resumes when it is negative.
	/// </summary>
	private void ToggleExitOverlay() {
	    clickSound.Play();
	    
	    exitOverlay.localPosition = new Vector3(0, 0, -exitOverlay.localPosition.z);
	    
	    Time.timeScale = exitOverlay.localPosition.z < 0 ? 1 : 0;
	}
	
	private void BackToMainAction() {
	    ToggleExitOverlay();
	}
	
	/// <summary>
	/// The exit overlay left the time scale at 0, so it is restored before the scene change.
	/// </summary>
	private void BackToMainConfirmAction() {
	    clickSound.Play();
	    
        fader.FadeOutAndLoad("MainMenu");
	    Time.timeScale = 1;
	}
	
	/// <summary>
	/// Reports both scores to the championship before leaving the scene.
	/// </summary>
	private void BackToChampAction() {
	    clickSound.Play();

	    Global.championship.AdvancePhase(matchInfo.ballsGoal, matchInfo.opponentGoals);
        fader.FadeOutAndLoad("ChampionshipScene");
	}
	
	/// <summary>
	/// Records where the ball was at contact; one second later CheckIfBallIsStillGoing compares
	/// against it.
	/// </summary>
	public void BallHitKeeper() {
	    Invoke("CheckIfBallIsStillGoing", 1.0f);
	    ballHitKeeperPos = ball.transform.position;
	}
	
	private void CheckIfBallIsStillGoing() {
		if (!ball.HasMovedForwardFrom(ballHitKeeperPos)) {
			BallFinish(GameController.BallFinishType.Defended);
		}
	}
	
	private void FinishGame() {
	    matchInfo.FinishMatch();
		endgameOverlay.PlayOverlay();
	}
	
	/// <summary>
	/// Negating twice restores the position, so calls come in pairs to show and then hide.
	/// </summary>
	private void SwapLocalZ(Transform t){
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -t.localPosition.z);
	}
	
	private void GoToCashShopAction() {
	    clickSound.Play();
	    
	    SwapLocalZ(cashShopOverlay);
	}
	
	/// <summary>
	/// Stores the current level index before the shop scene loads.
	/// </summary>
	private void GoToCashShopConfirmAction(){
	    clickSound.Play();
	    
	    Global.jumpedToShopFromScene = Application.loadedLevel;
	    
        fader.FadeOutAndLoad("CashShopScene");
	}
	
	public enum BallState {
		Setup, Firing, Fired, Finished, Replay
	}
	
	/// <summary>
	/// None and Other still finish the kick and count it in totalBalls, but add no stat.
	/// </summary>
	public enum BallFinishType {
		None, Miss, Goal, Defended, Other
	}
}
