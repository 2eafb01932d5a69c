/*
 * Turns its object toward the assigned camera once on wake, then deactivates the whole object.
 */
using UnityEngine;

public class InitialCameraFace : MonoBehaviour {
	public Transform cam;
	void Awake(){
		transform.LookAt(cam);
		
		enabled = false;
		gameObject.active = false;
	}
}
