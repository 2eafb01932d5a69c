/*
 * Makes a clickable 3D label that invokes a GameController method by name. It can be shown and
 * hidden through its collider and text renderer.
 */
using UnityEngine;

public class GameUIButton : MonoBehaviour {

	private GameController control;
	private TextMesh textMesh;
	
	public string methodName;

	private void Awake () {
		control = (GameController)FindSceneObjectsOfType(typeof(GameController))[0];
		textMesh = (TextMesh)GetComponentInChildren(typeof(TextMesh));
	}

	private void Start () {
	
	}

	private void OnMouseDown() {
		// methodName must name a GameController method. Invoke with a delay of 0 calls it on the
		// next check, not right now.
		control.Invoke(methodName, 0);
	}

	public void SetEnabled(bool e){
		// Turning the collider off also stops OnMouseDown, so a hidden button can't be clicked.
		collider.enabled = e;
		textMesh.renderer.enabled = e;
	}

	public void EnableWithText(string t) {
		collider.enabled = true;
		textMesh.text = t;
		textMesh.renderer.enabled = true;
	}

	public void ChangeText(string t) {
		textMesh.text = t;
	}
}
