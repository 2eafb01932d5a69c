/*
 * Loads a named scene when its object is clicked. It fades out first through a SceneFade when one
 * is available, otherwise it loads at once.
 */
using UnityEngine;

/// <summary>
/// This scripts lets you add a scene transition
/// by detecting a mouse click.
/// 
/// It can either instantly load a scene, or
/// go through a SceneFade object, if
/// it can be found.
/// </summary>
public class SceneLoadButton : MonoBehaviour {
	public string sceneToLoad; // name of next scene
	
	// Fading plane, if it exists
	public SceneFade fader;
	
	void Start () {
		SceneFade[] fadesInScene;
		// The first SceneFade found replaces any fader assigned in the Inspector. If none exists,
		// the assigned value is kept.
		fadesInScene = (SceneFade[])FindSceneObjectsOfType(typeof(SceneFade));
		// if there is a SceneFade object in the current scene, set fader to it
		if(fadesInScene.Length >0){
			fader = fadesInScene[0];
		}
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Loads the scene or triggers a scene fade
	/// when the mouse button is pressed.
	/// </summary>
	void OnMouseDown(){
		// if there is a fader object, fade out
		if(fader){
			// Unity's object truthiness treats a destroyed fader as absent, so the else branch
			// handles that case too.
			fader.FadeOutAndLoad(sceneToLoad);
		// otherwise, instantly load the scene
		} else {
			Application.LoadLevel(sceneToLoad);
		}
	}
	
	
	private void loadInv(){
		Application.LoadLevel(sceneToLoad);
	}
}
