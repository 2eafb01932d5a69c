/*
 * Reacts to balls entering a fail zone. The real ball explodes and is reported to GameController
 * as a miss. The simulation ball is only frozen.
 */
using UnityEngine;

public class FailContactArea : MonoBehaviour {
	
	private BallController ball;
	private SimulationBallController sim;

	private GameController gc;

	private void Start () {
		// SimulationBallController is a BallController, so this search can return the simulation
		// ball too. This line takes the second result.
		ball = (BallController)FindSceneObjectsOfType(typeof(BallController))[1];
		sim = (SimulationBallController)FindSceneObjectsOfType(typeof(SimulationBallController))[0];
		gc = (GameController)FindSceneObjectsOfType(typeof(GameController))[0];
	}
	
	private void Update () {
	}

	private void OnTriggerEnter(Collider other){
		if (other.transform == ball.transform){
			ball.Explode();
			gc.BallFinish(GameController.BallFinishType.Miss);
		}else if (other.transform == sim.transform){
			sim.FreezeSim();
		}
	}
}
