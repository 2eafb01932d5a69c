/*
 * Stops the simulation ball at the goal. A collision freezes it at the first contact point.
 * Entering the trigger freezes it where it is and tells GameController the simulation is done.
 */
using UnityEngine;

public class SimGoalContactArea : MonoBehaviour {
	public SimulationBallController sim;
	
	private GameController gc;

	private void Start () {
		gc = (GameController)FindSceneObjectsOfType(typeof(GameController))[0];
	}
	
	private void Update () {
	}
	public void OnCollisionEnter(Collision collision) {
		Debug.Log("SIM GOAL AT"+collision.contacts[0].point);
		// Only the collision's first contact point is used.
		sim.FreezeSim(collision.contacts[0].point);
	}

	public void OnTriggerEnter(Collider other){
		if (other == sim.collider){
			sim.FreezeSim(sim.transform.position);
			gc.SimBallFinished();
		}
	}
}
