/*
 * Runs the defense splash as timed iTween animations on a ball, two hands and a text object. Start
 * records the ball position and text color, pushes the hands apart and hides the splash.
 * PlaySplash restores those values, then brings the ball in and slides the hands back together.
 * Two seconds later FadeOut reverses the hands, drops the ball and fades the text. Hide runs 1.2 s
 * after that and clears isPlaying, so a new play is accepted after about 3.2 s.
 */
using UnityEngine;

public class DefSplashController : MonoBehaviour {
	
	public Transform mainAnchor;
	public GameObject text;
	public GameObject ball;
	public GameObject[] hands;
	
	private Vector3 initialBallPos;
	private float handsDisplace = 0.8f;
	
	private bool isPlaying;
	private Color initialTextColor;
	
	private void Start () {
		initialBallPos = ball.transform.localPosition;
		Vector3 pos = hands[0].transform.localPosition;
		// Spreads the hands apart by handsDisplace. PlaySplash's MoveBy then slides each one back
		// inward to where it was placed in the scene.
		hands[0].transform.localPosition = new Vector3(pos.x-handsDisplace, pos.y, pos.z);
		hands[1].transform.localPosition = new Vector3(hands[1].transform.localPosition.x+handsDisplace, pos.y, pos.z);
		initialTextColor = text.renderer.material.color;
		Hide();
	}
	
	private void Update () {
		
	}
	
	public void PlaySplash(){
		if (!isPlaying) {
			isPlaying = true;
			// Brings the splash to the anchor. Hide parks it at z = -2 between plays.
			transform.localPosition = mainAnchor.localPosition;
			
			// Resets the ball and text color because the previous FadeOut moved the ball down and
			// faded the text to zero.
			ball.transform.localPosition = initialBallPos;
			text.renderer.material.color = initialTextColor;
			
			iTween.RotateBy(ball, (Vector3.up*5), 2);
			iTween.ScaleFrom(ball, 10*ball.transform.localScale, 1);
			iTween.FadeFrom(ball, 0, 1);
			
			iTween.MoveBy(hands[0], iTween.Hash("x", handsDisplace, "time", 1, "islocal", true));
			iTween.FadeFrom(hands[0], 0, 1);
			
			iTween.MoveBy(hands[1], iTween.Hash("x", -handsDisplace, "time", 1, "islocal", true));
			iTween.FadeFrom(hands[1], 0, 1);
			
			// The text appears 0.75 s in, after the ball and hands have started arriving.
			iTween.FadeFrom(text, iTween.Hash("amount", 0, "time", 0.5f, "delay", 0.75f));
			
			Invoke("FadeOut", 2);
		}
	}
	
	private void FadeOut(){
		iTween.MoveBy(hands[0], iTween.Hash("x", -handsDisplace, "time", 1, "islocal", true));
		iTween.MoveBy(hands[1], iTween.Hash("x", handsDisplace, "time", 1, "islocal", true));
		
		iTween.MoveBy(ball, iTween.Hash("y", -0.5f, "time", 1, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		
		iTween.FadeTo(text, 0, 1);
		
		Invoke("Hide", 1.2f);
	}
	
	private void Hide(){
		// Keeps the anchor's x and y but sets z to -2. This is the same resting spot that
		// PlaySplash leaves from.
		transform.localPosition = new Vector3(mainAnchor.localPosition.x, mainAnchor.localPosition.y, -2);
		this.enabled = false;
		isPlaying = false;
	}
}
