using UnityEngine;

public class WallMember : MonoBehaviour {
	
	/// <summary>
	/// Looked up in children during Awake so Start can play it.
	/// </summary>
	private Animation anim;
	
	void Awake(){
		this.anim = GetComponentInChildren<Animation>();
	}
	
	// Use this for initialization
	void Start () {
		// The child animation must contain a clip named "idle".
		this.anim.Play("idle");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
