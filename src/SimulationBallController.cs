/*
 * A BallController used as a simulation ball. It sleeps at start and can be frozen by switching to
 * kinematic. BallReset turns physics back on before running the base reset.
 */
using UnityEngine;

public class SimulationBallController : BallController {
	
	private LineRenderer lr;

	private int count = 1;

	private void Start () {
		rigidbody.Sleep();
	}

	private void FixedUpdate () {
		base.FixedUpdate();
	}

	public void FreezeSim(){
		// A kinematic body ignores forces, so the ball stops where it is.
		rigidbody.isKinematic = true;
	}

	public void FreezeSim(Vector3 pos){
		rigidbody.isKinematic = true;
		transform.position = pos;
	}

	public void BallReset(Vector3 toPos){
		transform.position = toPos;
		BallReset();
	}

	public void BallReset(){
		// Physics must be back on before the base reset runs, or a ball frozen by FreezeSim would
		// stay frozen.
		rigidbody.isKinematic = false;

		base.BallReset();
	}
}
