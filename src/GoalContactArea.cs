/*
 * Reports a goal to GameController when the assigned ball enters this trigger.
 */
using UnityEngine;

public class GoalContactArea : MonoBehaviour {
	public Transform ball;
	
	private GameController gc;

	private void Start () {
		gc = (GameController)FindSceneObjectsOfType(typeof(GameController))[0];
	}
	
	private void Update () {
	}

	private void OnTriggerEnter(Collider other){
		// Compares transforms, so only the exact assigned ball counts as a goal.
		if (other.transform == ball){
			gc.BallFinish(GameController.BallFinishType.Goal);
		}
	}
}
