/*
 * Disables its own component as soon as it starts and logs that it did so.
 */
using UnityEngine;
/// <summary>
/// Placeholder for touch input handling.
/// Currently disables itself on start.
/// </summary>
public class TouchController : MonoBehaviour {
	void Start () {
		enabled = false;
			Debug.Log("DISABLING IPHONE TOUCH CATCHER");
	}
}
