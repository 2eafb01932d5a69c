/*
 * Rotates its object endlessly around one axis with a linear, looping iTween rotation.
 */
using UnityEngine;

/// <summary>
/// Rotates gameobject at a set rate indefinitely.
/// </summary>
public class SpinForever : MonoBehaviour {
	public bool reverse = false;
	public float time = 5f;
	public string axis = "y";
	public int optimizeFactor = 10;
	
	void Start () {
		// With the defaults this gives 10 turns over 50 seconds, so one turn every 5 seconds with
		// fewer loop restarts.
		iTween.RotateBy(gameObject,iTween.Hash(
			axis, reverse ? -1 * optimizeFactor : optimizeFactor,
			"time", time*optimizeFactor,
			"looptype", iTween.LoopType.loop,
			"easetype", iTween.EaseType.linear
		));
		// The tween keeps running after this component is disabled.
		enabled = false;
	}
	
	void Update () {
	}
}
