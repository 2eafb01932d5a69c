/*
 * Shows an accuracy meter whose arrow swings between -45° and 45° in a looping iTween value tween.
 * Toggle slides the meter on or off screen. GetError turns the arrow's angle, when read, into an
 * error amount outside the ±limitAngle zone.
 */
using UnityEngine;

public class ShotSuccessController : MonoBehaviour {

	public Transform markerAnchor;
	public Transform indicator;
	public MeshRenderer markerRenderer;

	public float arrowAngle = 0;
	public float limitAngle = 5;

	public float speed = 2f;

	public bool isOn = false;

	private Vector3 initialPosition;
	private Vector3 onScreenPosition;

	private void Start () {
		initialPosition = transform.localPosition;
	}

	public float GetError(){
		// Inside ±5° the error is 0. At 45° it is (45 - 5) / 45 ≈ 0.89.
		float er = (Mathf.Abs(arrowAngle)-limitAngle)/45;
		return er<0?0:er;
	}

	public void ChangeSpeed(float s){
		// A higher control upgrade slows the arrow. For example, level 15 halves the speed.
		speed = s*2;
		speed /= (Global.player.upgradeControlLevel/15f + 1);
	}

	public void Toggle(bool show, bool instant){
		// Stops any running slide so a new toggle does not fight the previous one.
		iTween.Stop(gameObject, "move");

		isOn = show;
		if (show) {
			transform.localPosition = initialPosition;
			onScreenPosition = new Vector3(initialPosition.x, initialPosition.y+0.03f, initialPosition.z);
			iTween.MoveTo(this.gameObject, iTween.Hash("position", onScreenPosition, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));
			// Each sweep takes 10 / speed seconds; speed 2 gives 5 s from -45° to 45°, then back.
			iTween.ValueTo(this.gameObject, iTween.Hash("name", "angleEase", "from", -45f, "to", 45f, "time", 10f/speed, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong, "onupdate", "UpdateAngle"));
		}else{
			iTween.StopByName(this.gameObject, "angleEase");
			if (!instant)
				Invoke("Hide", 1f);
			else
				Hide();
		}

	}

	private void Hide(){
		// Checks isOn again, so a Toggle(true) within the 1 s delay cancels the pending retreat.
		if (!isOn)
			iTween.MoveTo(this.gameObject, iTween.Hash("position", initialPosition, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "islocal", true));
	}

	private void UpdateAngle(float newAngle){
		// Turns the marker green only on the frame the arrow enters the zone. It stays green while
		// inside because neither branch fires there.
		if (Mathf.Abs(arrowAngle) > limitAngle && Mathf.Abs(newAngle)<=limitAngle)
			markerRenderer.material.color = Color.green;
		else if (Mathf.Abs(newAngle)>limitAngle)
			markerRenderer.material.color = Color.Lerp(Color.yellow, Color.red, Mathf.Abs(newAngle)/45);
			
			
		arrowAngle = newAngle;
		markerAnchor.localRotation = Quaternion.Euler(new Vector3(0, 0, arrowAngle));
	}
}
