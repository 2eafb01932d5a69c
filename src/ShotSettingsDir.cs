/*
 * A draggable arrow that sets the shot direction by rotating MainShotSettings. Horizontal drag
 * sets yaw and vertical drag sets pitch, and the curve redraws each frame while the arrow is held.
 */
using UnityEngine;

public class ShotSettingsDir : MonoBehaviour {
	
	protected Color baseColor;
	public float angleHorizontal;

	protected bool isHeld;
	protected Vector2 mousePos;
	protected Vector3 initialPos;

	protected Vector3 initialRot;
	protected Vector3 currentRot;

	public MainShotSettings settings;

	public float angleVertical = -20;

	private void Awake () {
		initialRot = settings.transform.rotation.eulerAngles;
	}
	
	private void Start () {
		baseColor = renderer.material.color;
		initialPos = transform.position;
		currentRot = Vector3.zero;
	}

	private void Update () {
		if (isHeld) {
			// AngleH
			float chngX = Input.mousePosition.x - mousePos.x;
			// 120 pixels each way give yaw of ±60°.
			chngX = Mathf.Clamp(chngX, -120, 120);
			angleHorizontal = chngX/2;
			// AngleV
			float chngY = (mousePos.y - Input.mousePosition.y);
			// Only upward mouse movement counts, giving pitch from -60° to 0. A negative x
			// rotation tilts the aim upward.
			chngY = Mathf.Clamp(chngY, -120, 0);
			angleVertical = chngY/2;

			settings.transform.rotation = Quaternion.Euler(new Vector3(angleVertical, angleHorizontal, 0));
			settings.RefreshLines();
		}
	}

	public void ChangeColor(Color c){
		baseColor = c;
		renderer.material.color = c;

		foreach (Transform child in transform){
			child.renderer.material.color = c;
		}
	}

	private void OnMouseDown() {
		mousePos = Input.mousePosition;
		mousePos.x -= angleHorizontal*2;
		// Offsets the anchor so the first held frame reproduces the current angles. For the
		// vertical axis, chngY then equals angleVertical × 2.
		mousePos.y += angleVertical*2;

		renderer.material.color = new Color(1,0.5f,0.5f);

		isHeld = true;
	}

	private void OnMouseUp(){
		renderer.material.color = baseColor;

		isHeld = false;
	}

	public void Reset(){
		// The default pitch of -20° matches the field initializer.
		angleVertical = -20;
		angleHorizontal = 0;
		settings.transform.rotation = Quaternion.Euler(new Vector3(angleVertical, angleHorizontal, 0));
	}
}
