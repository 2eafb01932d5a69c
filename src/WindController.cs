/*
 * Drives a wind arrow whose random angle and strength drift in repeating iTween cycles. The
 * arrow's rotation and shaft length follow them, and GetWindMods turns them into two modifiers.
 * PauseWind and ResumeWind freeze or restart the drift.
 */
using UnityEngine;

public class WindController : MonoBehaviour {
	
	public float angle = 0.0f;
	public float power;
	
	public float powerModifier;
	public float angleModifier;
	
	public Transform tip = null;
	public Transform shaft = null;
	public Transform back = null;
	
	private float powerCap = 0.3f;
	private float angleCap = 20.0f;
	
	private Vector3 backOffset;
	private Vector3 initialShaftScale;
	
	private Vector3 shaftScale;
	private float shaftScaleY;
	
	// Use this for initialization
	void Start () {
		
		this.angle = Random.Range(0.0f, 360.0f);
		this.power = Random.value;
		
		this.shaftScale = shaft.localScale;
		this.shaftScaleY = shaftScale.y;
		// Offset of back from tip; ChangePower scales it by power so back slides toward tip as
		// power drops.
		this.backOffset = back.localPosition - this.tip.localPosition;
		
		RunWind();
	}
	
	private void RunWind(){
		// Each cycle lasts 5 to 10 seconds: angle moves up to 50 degrees either way and power up
		// to 0.25, and finishing the angle tween starts the next cycle.
		float time = Random.value * 5.0f + 5.0f;
		
		iTween.ValueTo(gameObject, iTween.Hash("from", this.angle,
			"to", this.angle + (Random.value * 50.0f - 25.0f) * 2.0f,
			"time", time, 
			"easetype", iTween.EaseType.easeInOutCubic,
			"onupdate", "ChangeAngle",
			"oncomplete", "RunWind"));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", this.power, 
			"to", this.power + (Random.value - 0.5f) / 2, 
			"time", time,
			"easetype", iTween.EaseType.easeInOutCubic,
			"onupdate", "ChangePower"));
	}
	
	private void ChangePower(float newPower){
		// Tween targets can leave 0 to 1, hence the clamp; power 0.5 halves the shaft and moves
		// back halfway to tip.
		this.power = Mathf.Clamp(newPower, 0.0f, 1.0f);
		
		shaftScale.y = shaftScaleY * this.power;
		shaft.localScale = shaftScale;
		back.localPosition = backOffset * this.power + tip.localPosition;
			
	}
	
	private void ChangeAngle(float newWind){
		angle = newWind;
		// Tilted 15 degrees on x, and the parent's world yaw is added to the wind angle.
		transform.localRotation = Quaternion.Euler(
			new Vector3(15.0f, 0.0f, angle + transform.parent.rotation.eulerAngles.y));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// x is sin(angle) times power times 20 and y is cos(angle) times power times 0.3: angle 90 at
	/// full power gives about (20, 0), angle 0 at half power gives (0, 0.15).
	/// </summary>
	public Vector2 GetWindMods(){
		return new Vector2(
				Mathf.Cos((90.0f - this.angle) * Mathf.Deg2Rad) * this.power * angleCap, 
				Mathf.Sin((90.0f - this.angle) * Mathf.Deg2Rad) * this.power * powerCap
			);
	}
	
	private void Randomize(){
		// Stops every tween on this object, both running cycles included, before new values are
		// picked.
		iTween.Stop(this.gameObject);
		this.angle = Random.Range(0.0f, 360.0f);
		this.power = Random.Range(0.0f, 1.0f);
		Invoke("RunWind", 0.01f);
	}
	
	public void PauseWind(){
		iTween.Pause(gameObject);
	}
	
	public void ResumeWind(bool restart){
		if(restart)
			Randomize();
		else
			iTween.Resume(this.gameObject);
	}
}
