using UnityEngine;

/// <summary>
/// Plays the post sound when the tracked ball hits this collider.
/// </summary>
public class GateCollisionFeedback : MonoBehaviour {
    private GameController gc;
    public Transform ball;

	void Awake() {
	    gc = GameObject.FindSceneObjectsOfType(typeof(GameController))[0] as GameController;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision) {
	    if (collision.transform == ball) {
	        gc.ballGateSound.Play();
	    }
	}
}
