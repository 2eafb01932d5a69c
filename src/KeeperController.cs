/*
 * Moves the goalkeeper toward where the simulation ball is and plays a matching catch or dive.
 * MoveToShotPosition picks an animation from the sim's clamped position, then schedules a
 * three-point iTween path (start, shot point, exaggerated end) and a delayed crossfade. Reset
 * stops the pending tween and animation call and puts the keeper back at its start. Collided
 * passes ball contact to GameController.
 */
using UnityEngine;

public class KeeperController : MonoBehaviour {

	public Transform sim;
	public Transform ball;
	
	private GameController gc;
	
	private Vector3 initialPos;
	private Vector3 shotPos;
	private Vector3[] path;
	private string currAnimName;
	
	private float animDelay;
	private float animCutTime;
	
	private float startTime;
	private float averageShotTime;
	
	public bool gotHitByBall;
	
    void Awake() {
		
	}

	void Start () {
	    gc = GameObject.FindSceneObjectsOfType(typeof(GameController))[0] as GameController;
	    
	    initialPos = transform.position;
	    
	    Reset();
	    
	    path = new Vector3[3];
	    path[0] = initialPos;
	    
	    // Reference flight time used to scale the reaction delay: 1.84 for penalties, 2.6
	    // otherwise.
	    averageShotTime = Global.matchInfo.matchType == MatchInfo.MatchType.Penalty? 1.84f : 2.6f;
	}
	
	public void MoveToShotPosition(float shotTime) {
	    startTime = Time.time;
	    
	    float x = sim.position.x;
	    float y = sim.position.y;
	    // The target is clamped to x in ±1.5 and y in 0–0.75 at the keeper's own depth.
	    shotPos = new Vector3(Mathf.Clamp(x, -1.5f, 1.5f), Mathf.Clamp(y, 0.0f, 0.75f), transform.position.z);
	    
	    //Offsetting keeper position to simulate reaction delay
	    Vector3 endPos = initialPos;
	    // The end point overshoots the sideways offset by a factor of 1.6, so the keeper carries
	    // on past the ball.
	    endPos.x += (shotPos.x - initialPos.x) * 1.6f;
	    
	    float timeMove = 0.01f;
	    float animTime = 0.0f;
	    
	    // Shots within 0.2 of the centre are caught without a sideways dive.
	    if (Mathf.Abs(x) < 0.2f) {
	        //Keeper will catch at his position
	        if (shotPos.y > 0.3f) {
	            //Defend an upper corner
	            currAnimName = "upper_catch";
	            animTime = animation[currAnimName].length;
	            animDelay = 0.2f;
				animCutTime = 1.2f;
	            // Delay = average² / shotTime − animDelay − half the cut clip length. For a
	            // penalty with shotTime 1.84 and a 2.2 s clip, this gives 1.84 − 0.2 − 0.5 = 1.14.
	            // A shorter flight gives a longer delay, and negative results are clamped to 0.
	            timeMove = averageShotTime / shotTime * averageShotTime - animDelay - 0.5f * (animTime - animCutTime);

	            shotPos.y -= 0.4f;
				
				
				path[1] = shotPos;
				path[2] = endPos;
				if (timeMove < 0) {
				    timeMove = 0;
				}
				
	            Debug.Log("DELAY " + timeMove);
	            iTween.MoveTo(gameObject, iTween.Hash("path", path, "delay", animDelay + timeMove, "time", animTime - animCutTime, "easetype", iTween.EaseType.easeInOutSine));
	        } else {
	            //Don't move
	            currAnimName = "catch_in_place";
	        }
	    } else {
	        //Keeper will move to a shot position
	        if (shotPos.y < 0.2f) {
	            currAnimName = shotPos.x < 0? "low_catch_left" : "low_catch_right";
	            animTime = animation[currAnimName].length;
	            animDelay = 0.8f;
	            animCutTime = 4.0f;
	            timeMove = averageShotTime / shotTime * averageShotTime - animDelay - 0.5f * (animTime - animCutTime);
	            timeMove += 0.2f;
	        } else {
	            currAnimName = shotPos.x < 0? "high_catch_old_left" : "high_catch_old_right";
	            animTime = animation[currAnimName].length;
	            animDelay = 0.30f;
	            animCutTime = 0.4f;
	            shotPos.y -= 0.20f;
	            shotPos.x *= 1.2f;
	            timeMove = averageShotTime / shotTime * averageShotTime - animDelay - 0.5f * (animTime - animCutTime);
	            timeMove += 0.3f;
	        }
		    path[1] = shotPos;
		    path[2] = endPos;
		    if (timeMove < 0) {
		        timeMove = 0;
		    }
		    
		    Debug.Log("DELAY " + timeMove + " SHOTTIME" + shotTime);
		    float delayTime = shotTime - averageShotTime;
		    if (delayTime < 0) {
		        delayTime = 0;
		    }
		    iTween.MoveTo(gameObject, iTween.Hash("path", path, "delay", animDelay + timeMove, "time", animTime - animCutTime, "easetype", iTween.EaseType.easeInOutSine));
	    }
	    // The crossfade starts after timeMove while the tween starts after animDelay + timeMove,
	    // so the clip leads the movement. For catch_in_place no tween runs and timeMove stays
	    // 0.01.
	    Invoke("PlayAnim", timeMove);
	}
	
	private void PlayAnim() {
		
        animation.CrossFade(currAnimName, 0.1f);
	}
	
	/// <summary>
	/// Resets the hit flag, stops the tween and pending animation, and returns the keeper to
	/// initialPos.
	/// </summary>
	public void Reset(bool withAnim = true) {
	    gotHitByBall = false;
	    CancelInvoke("PrintTime");
	    iTween.Stop(gameObject);
	    CancelInvoke("PlayAnim");
	    if (withAnim) {
	        animation.Play("start");
	    } else {
		    animation.Play("start");
		}
		transform.position = initialPos;
	}
	
	/// <summary>
	/// A stuck ball finishes the kick as Defended at once; a deflection sets gotHitByBall and lets
	/// GameController check the ball one second later.
	/// </summary>
	public void Collided(bool isStuck) {
	    gc.ballDefendSound.Play();
	    if (!isStuck) {
	        gotHitByBall = true;
	        gc.BallHitKeeper();
	    } else {
	        gc.BallFinish(GameController.BallFinishType.Defended);
	    }
	}
	
	private void PrintTime() {
	    Debug.Log("TIME " + (Time.time - startTime));
	}
}
