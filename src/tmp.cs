/*
 * Switches all rigidbodies under this object between kinematic and simulated through on-screen
 * buttons, starting kinematic, and has a button that plays the default animation.
 */
using UnityEngine;

public class tmp : MonoBehaviour {
	public Transform root;

	Rigidbody[] rbs;

	// Use this for initialization
	void Start () {
		// This includes a rigidbody on this object itself.
		rbs = GetComponentsInChildren<Rigidbody>();
		Debug.Log("FOUND "+rbs.Length+" RBS");
		SetKinematic(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetKinematic(bool enabled) {
		foreach(Rigidbody r in rbs) {
			r.isKinematic = enabled;
		}
		// Needs at least one rigidbody, because an empty array throws here; the first body also
		// gets a small upward push.
		rbs[0].AddForce(0, 1, 0);
	}

	/// <summary>
	/// Sets the active flag on this object first and then on each descendant, depth-first.
	/// </summary>
	void RecursiveDeepActivation(bool activate, Transform trans)
	{
		trans.gameObject.active = activate;
		
		foreach (Transform t in trans)
		{
			RecursiveDeepActivation(activate, t);
		}
	}

	void OnGUI() {
		if (GUI.Button(new Rect(Screen.width - 30, Screen.height - 60, 30, 30), "RAG")) {
			SetKinematic(false);
		}
		if (GUI.Button(new Rect(Screen.width - 60, Screen.height - 60, 30, 30), "NO")) {
			SetKinematic(true);
		}
		if (GUI.Button(new Rect(Screen.width - 60, Screen.height - 90, 30, 30), "PL")) {
			animation.Play();
		}
	}
}
