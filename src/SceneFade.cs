/*
 * Builds a plane in front of the main camera and uses iTween to fade its material: to transparent
 * on start, then back to opaque before a scene change. Every fade-out turns the plane's renderer
 * and collider back on first. The loading variants store the target scene in a field, and iTween
 * later calls the matching load method by name when the fade completes.
 */
using UnityEngine;

/// <summary>
/// Includes effects for fading in and out,
/// as well as loading a scene after fade out is complete.
/// 
/// </summary>
public class SceneFade : MonoBehaviour {
	public float fadeInTime = 1f;
	public float fadeOutTime = 1f;
	
	private GameObject curtain;
	private string newScene;
	private int newSceneNum;

	void Awake(){
		curtain = GameObject.CreatePrimitive(PrimitiveType.Plane);
		curtain.transform.parent = Camera.main.transform;
		curtain.transform.localScale = Vector3.one * 2f;
		curtain.name = "FaderPlane";
		
		curtain.transform.localRotation = Quaternion.Euler(new Vector3(-90,0,0));
		// Sitting just past the near clip plane keeps the plane from being clipped while it stays
		// in front of other scene objects.
		curtain.transform.localPosition = new Vector3(0,0,Camera.main.nearClipPlane+0.001f);
		curtain.renderer.material = Resources.Load("Materials/Other/FaderMaterial") as Material;
	}
	
	void Start () {
		iTween.FadeTo(curtain, 0f, fadeInTime);
		// The extra 0.1 seconds lets the fade finish before the plane is hidden. Turning off its
		// collider stops it from catching clicks meant for objects behind it.
		Invoke("Disable",fadeInTime+0.1f);
		enabled = false;
	}
	
	private void Disable(){
		curtain.collider.enabled = false;		
		curtain.renderer.enabled = false;
		enabled = false;
	}
	
	public void FadeOut(){
		curtain.collider.enabled = true;
		curtain.renderer.enabled = true;
		enabled = true;
		iTween.FadeTo(curtain, 1f, fadeOutTime);
	}
	
	/// <summary>
	/// Fades out and loads the scene when fadeOution complete.
	/// </summary>
	/// <param name='sceneName'>
	/// The scene to load.
	/// </param>
	public void FadeOutAndLoad(string sceneName){
		// The collider blocks clicks on other objects during the fade. Without it, a second load
		// could be requested.
		curtain.collider.enabled = true;		
		curtain.renderer.enabled = true;
		newScene = sceneName; 
		iTween.FadeTo(
			curtain,
			iTween.Hash(
				"amount", 1f,
				"time", fadeOutTime,
				"oncompletetarget", gameObject,
				"oncomplete", "LoadScene"
			)
		);
	}
	
	public void FadeOutAndLoad(int sceneNum){
		curtain.collider.enabled = true;		
		curtain.renderer.enabled = true;
		newSceneNum = sceneNum;
		iTween.FadeTo(
			curtain,
			iTween.Hash(
				"amount", 1f,
				"time", fadeOutTime,
				"oncompletetarget", gameObject,
				"oncomplete", "LoadSceneByNum"
			)
		);
	}
	
	/// <summary>
	/// iTween calls this by the name given in "oncomplete", so renaming it means updating that
	/// string too.
	/// </summary>
	private void LoadScene(){
		Application.LoadLevel(newScene);
	}
	
	private void LoadSceneByNum(){
		Application.LoadLevel(newSceneNum);	
	}
}
