/*
 * Reports the ball touching the keeper. A trigger contact holds the ball at stickLoc and counts as
 * stuck. A solid contact counts as a deflection and sends the ball a Brake message.
 */
using UnityEngine;

public class KeeperCollisionFeedback : MonoBehaviour {
	
	public KeeperController keeper;

	public bool stick;
	public Transform stickLoc;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider other) {
	    if (other.transform == keeper.ball) {
			keeper.ball.parent = stickLoc.transform;
			keeper.ball.localScale = new Vector3(0.6631258f, 0.6631258f, 0.6631258f);
			// Made kinematic before its local position is zeroed, so physics no longer moves the
			// ball once it is parented.
			keeper.ball.rigidbody.isKinematic = true;
			keeper.ball.localPosition = Vector3.zero;
			
	        keeper.Collided(true);
			keeper.ball.collider.enabled = false;
	    }
	}
	
	public void OnCollisionEnter(Collision collision) {
	    if (collision.transform == keeper.ball) {
	        keeper.Collided(false);
	        keeper.ball.SendMessage("Brake");
	    }
	}
}
