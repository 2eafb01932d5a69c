/*
 * A draggable handle that sets shot power and curve angle. While held, horizontal mouse movement
 * gives the angle and vertical movement gives the power. It pushes changes to MainShotSettings so
 * the aiming curve redraws every frame.
 */
using UnityEngine;

public class ShotSettingsAngle : MonoBehaviour {
	
	protected Color baseColor;
	public float angle;

	protected bool isHeld = false;
	protected Vector2 mousePos;
	protected Vector3 initialPos;
	
	private Vector3 camOffset;
	private Transform cam;

	public MainShotSettings settings;

	public float angleCap = 15;
	public float power = 1f;
	private float minPower = 0.7f;
	private float maxPower = 1.3f;
	
	void Start(){
		cam = Camera.main.transform;
		camOffset = transform.position - cam.parent.position;
		baseColor = renderer.material.color;
		initialPos = transform.localPosition;
		// The angle cap grows with the spin upgrade level: level 0 gives 15 and level 10 gives (30
		// + 70) / 2 = 50.
		angleCap = ((30+Global.player.upgradeSpinningLevel/10f*70)/2);
	}

	private void Update () {
		if (isHeld) {
			// Horizontal (angle)
			float chngX = Input.mousePosition.x - mousePos.x;
			// Clamp horizontal movement by angle cap
			chngX = Mathf.Clamp(chngX, -angleCap * (power-minPower+0.2f), angleCap * (power-minPower+0.2f));
			// Four pixels make one unit of angle, and 90 pixels make one unit of local x offset.
			angle = chngX/4;
			transform.localPosition = new Vector3(initialPos.x + chngX/90, transform.localPosition.y,  transform.localPosition.z);

			// Vertical (power)
			float chngY = (Input.mousePosition.y - mousePos.y)/50;
			chngY = Mathf.Clamp(chngY, minPower, maxPower);
			power = chngY;
			settings.ChangeLength(chngY);
			settings.RefreshLines();

			transform.LookAt(cam.position + camOffset);
		}
	}

	private void ToggleHelperArrows(bool show){
		foreach (Transform child in transform){
			child.renderer.enabled = show;
		}
	}

	public void ChangeColor(Color c){
		baseColor = c;
		renderer.material.color = c;
	}

	private void OnMouseDown() {
		mousePos = Input.mousePosition;
		// Backs the anchor off by the current values so a new drag continues from the existing
		// angle and power instead of jumping.
		mousePos.x -= angle*4;
		mousePos.y -= power*50;

		renderer.material.color = new Color(1,1,1);

		isHeld = true;
		ToggleHelperArrows(true);
	}

	private void OnMouseUp(){
		renderer.material.color = baseColor;
		isHeld = false;
		ToggleHelperArrows(false);
	}

	public void Reset(){
		transform.localPosition = initialPos;
		angle = 0;
		power = 1;
	}
}
