/*
 * Pulls three rigidbodies toward this object's position on every physics step with a force
 * proportional to their offset. The hips get the full strength and the left and right bodies a
 * quarter of it.
 */
using UnityEngine;

public class Attractor : MonoBehaviour {
	
	
	// The strength of attraction
	public float strength = 600.0f;
	
	// The body which is attracted 
	public Rigidbody[] attractedBodies;
	public Rigidbody hips, left, right;
	
	// Sub-variable for clarity and modularity
	private Vector3 distance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Fixed Update is called in sync with physics simulation
	void FixedUpdate () {
		distance =	new Vector3(transform.position.x, transform.position.y, transform.position.z) 
					- 
					new Vector3(hips.position.x, hips.position.y, hips.position.z);
		
		// The force grows linearly with the offset: with strength 600, hips 2 units away receive a
		// force of 1200 toward this object.
		hips.AddForce(distance * strength);
		
		distance =	new Vector3(transform.position.x, transform.position.y, transform.position.z) 
					- 
					new Vector3(left.position.x, left.position.y, left.position.z);

		left.AddForce(distance * strength/4.0f);

		distance =	new Vector3(transform.position.x, transform.position.y, transform.position.z) 
					- 
					new Vector3(right.position.x, right.position.y, right.position.z);
		
		right.AddForce(distance * strength/4.0f);
		
	}
}
