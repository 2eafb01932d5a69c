/*
 * Lets the player orbit the camera by dragging the mouse on this object's collider, and moves the
 * camera with a shot. Awake records the starting anchor position and camera local position, and
 * derives targets one and three units further along z; ChangeAnchorPos moves the anchor's start
 * and target together. MoveOnShot tweens to those targets over distance/4 seconds, using the
 * distance set by ChangeAnchorPos. Reset returns to the starting points at once or over one
 * second, and dragging turns both the anchor and this object from the mouse offset taken on press.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour {
	protected bool isHeld;
	protected Vector2 mousePos;
	protected float angleX, angleY, distance;
	protected Vector3 initialPos, endPos, initialAnchorPos, shotAnchorPos, currentRot;
	protected float initialWorldPosZ;
	public Transform rotatedCamera;
	public Transform anchor;
	protected Color baseColor;
	private Quaternion initialRotation;

	void Awake() {
		initialPos = rotatedCamera.localPosition;
		endPos = initialPos;
		endPos.z +=3;
		initialAnchorPos = anchor.position;
		shotAnchorPos = initialAnchorPos;
		shotAnchorPos.z +=1;
		currentRot = anchor.rotation.eulerAngles;
		angleX = currentRot.x;
		angleY = currentRot.y;
		initialRotation = transform.localRotation;
	}
	// Use this for initialization
	void Start () {
		baseColor = renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {
		if (isHeld)
		{
			// Pixel offset from the press point is used directly as degrees; OnMouseDown folded
			// the current angles into mousePos, so a drag continues from the present orientation.
			float newAngleX = Input.mousePosition.y - mousePos.y	;
			if (newAngleX > 180)
				newAngleX -= 360;
			// Vertical drag is limited to ±45 degrees, horizontal to ±70.
			newAngleX = Mathf.Clamp(newAngleX, -45, 45);
			angleX = -newAngleX;
			
			float newAngleY = Input.mousePosition.x - mousePos.x;
			newAngleY = Mathf.Clamp(newAngleY, -70, 70);
			angleY = newAngleY;
			// Positive pitch is applied fully but negative pitch only at a ninth: -36 becomes -4.
			anchor.rotation = Quaternion.Euler((angleX > 0 && angleX < 180) ? angleX : angleX/9, angleY, 0);
			// This object turns opposite in yaw, relative to its rotation at Awake.
			transform.localRotation = initialRotation * Quaternion.Euler(angleX, -angleY, 0);
		}
	}
	
	public void ChangeRotation(Quaternion newRot) {
		Vector3 v3 = newRot.eulerAngles;
		v3.z = 0;
		anchor.rotation = Quaternion.Euler(v3);
		currentRot = v3;
		angleX = currentRot.x;


		// Euler angles come back in 0 to 360, so values above 180 map to negative to match the
		// drag range: 350 becomes -10.
		if (angleX > 180)
			angleX -= 360;
		angleY = currentRot.y;
		if (angleY > 180)
			angleY -= 360;
	}

	/// <summary>
	/// The position also becomes the target for Reset, one unit ahead of it the anchor's target for
	/// MoveOnShot, and the distance sets MoveOnShot's duration: 20 gives 5 seconds.
	/// </summary>
	public void ChangeAnchorPos(Vector3 newPos, float distanceFromGoal) {
		initialAnchorPos = newPos;
		anchor.position = newPos;
		shotAnchorPos = newPos;
		shotAnchorPos.z +=1;
		distance = distanceFromGoal;
	}

	public void MoveOnShot() {
		iTween.MoveTo(anchor.gameObject, iTween.Hash(
			"position", shotAnchorPos, 
			"time", distance/4, 
			"easetype", iTween.EaseType.easeOutCubic, 
			"space", "world"));

		iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash(
			"position", endPos, 
			"time", distance/4, 
			"easetype", iTween.EaseType.easeOutCubic, 
			"space", "world", 
			"islocal", true));
	}

	public void Reset(bool immediate) {
		// Running tweens are stopped first so that a shot move does not continue against the
		// reset.
		iTween.Stop(rotatedCamera.gameObject);
		iTween.Stop(anchor.gameObject);
		if (immediate) {
			anchor.position = initialAnchorPos;
			rotatedCamera.localPosition = initialPos;
		} else {
			Invoke("SmoothReset", 0.01f);
		}

	}

	void SmoothReset() {
			iTween.MoveTo(anchor.gameObject, iTween.Hash(
				"position", initialAnchorPos, 
				"time", 1, 
				"easetype", iTween.EaseType.easeOutCubic, 
				"space", "world"));
			
			iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash(
				"position", initialPos, 
				"time", 1, 
				"easetype", iTween.EaseType.easeOutCubic, 
				"space", "world", 
				"islocal", true));
	}

	void OnMouseDown() {
		mousePos = Input.mousePosition;
		mousePos.x -= angleY;
		mousePos.y += angleX;
		// The object is tinted while held; OnMouseUp restores the color saved in Start.
		renderer.material.color = new Color(1, 1, 0.7f, 0.7f);
		isHeld = true;
	}

	void OnMouseUp()
	{
		renderer.material.color = baseColor;
		isHeld = false;
	}
}
