/*
 * Plays a ready animation followed by idle at start; DefendAt cross-fades to a throw and, after
 * 0.2 seconds, tweens the object to the given position over one second.
 */
using UnityEngine;

public class AnimTmp : MonoBehaviour {
	// Use this for initialization
	void Start () {
		animation.Play("ready");
		animation.PlayQueued("idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DefendAt(Vector3 pos)
	{
		animation.CrossFade("throw", 0.1f);
		iTween.MoveTo(gameObject, iTween.Hash("position", pos, "delay", 0.2f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine));
	}
}
