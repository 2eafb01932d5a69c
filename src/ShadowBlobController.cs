/*
 * Keeps a projector shadow at a fixed offset from the followed object and can shrink it as it
 * rises.
 */
using UnityEngine;

public class ShadowBlobController : MonoBehaviour {
	
	public Transform followedObject;
	public bool changeWithHeight = true;
	
	private Vector3 offset;
	private float initialY;
	private Projector projector;
	
	// Use this for initialization
	void Start () {
	    projector = GetComponent("Projector") as Projector;
		initialY = transform.position.y;
	    offset = transform.position - followedObject.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
	    transform.position = followedObject.position + offset;
	    
	    if (changeWithHeight) {
		    // Size is 0.15 − rise / 30, clamped to 0.07–0.15. For example, a rise of 1.5 gives
		    // 0.10, and a rise of 2.4 or more gives 0.07.
		    projector.orthographicSize = Mathf.Clamp(0.15f - (transform.position.y - initialY)/ 30f, 0.07f, 0.15f);
	    }
	}
}
