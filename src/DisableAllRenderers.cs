/*
 * Draws three on-screen buttons that switch off renderers, switch them back on, or switch off
 * colliders for every GameObject found at start.
 */
using UnityEngine;

public class DisableAllRenderers : MonoBehaviour {

	GameObject[] everything;

	// Use this for initialization
	void Start () {
		// The list is captured only once, so objects created later are not affected by the
		// buttons.
		everything = FindSceneObjectsOfType(typeof(GameObject)) as GameObject[];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if (GUI.Button(new Rect(0,0, 60, 30), "RENOFF")) {
			foreach(GameObject g in everything)
			{
				if(g.renderer)
					g.renderer.enabled = false;
			}
		}

		if (GUI.Button(new Rect(0,30, 60, 30), "RENON")) {
			foreach(GameObject g in everything)
			{
				if(g.renderer)
					g.renderer.enabled = enabled;
			}
		}

		if (GUI.Button(new Rect(0,60, 60, 30), "COLOFF")) {
			foreach(GameObject g in everything)
			{
				if(g.collider)
					g.collider.enabled = false;
			}
		}
	}
}
