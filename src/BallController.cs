/*
 * Drives a ball through a setup phase, a fired flight and a reset. During setup a MainShotSettings
 * object sits at the ball to show aiming lines. Fire moves it far below the scene, pushes the ball
 * along the shot direction and records a sideways spin force. FixedUpdate then sums the distance
 * travelled and applies that spin as small velocity changes only between spinStart and twice
 * spinStart, so the curve happens on one stretch of the path. BallReset restores position, physics
 * and flags only once setup is over.
 */
using UnityEngine;

public class BallController : MonoBehaviour {
	public MainShotSettings settings;
	protected bool isSpinning;
	public bool isFired, isFlat, isStopping;
	protected Vector3 spinForce, windForce;
	protected Vector3 initialPosition;
	public Vector3 initialScale;
	protected bool settingVisible = true;
	public bool isSetupPhase = true;
	private float spinStart;
	private float distanceTravelled;
	// Use this for initialization
	void Start () {
		if (!settings) {
			enabled = false;
			return;
		}
		// The start position is kept for BallReset() and HasMovedForward().
		initialPosition = transform.position;
		initialScale = transform.localScale;
		settings.transform.position = initialPosition;
		settings.RefreshLines();
		rigidbody.Sleep();
	}
	
	protected void FixedUpdate () {
		if (isFired) {
			// Path length is summed from velocity times step, so curved or bouncing paths count
			// their full length rather than their straight-line displacement.
			Vector3 disp = rigidbody.velocity * Time.fixedDeltaTime;
			distanceTravelled += Vector3.Magnitude(disp);

			if (isSpinning && distanceTravelled > spinStart) {
				/*
					This is the key to accurate curves that start at some particular 
					distance along the path. Once this curve is started, we don't need
					the spin anymore (saving us from inaccurate physics, wind, etc.)
				*/
				rigidbody.AddForce(spinForce * Time.fixedDeltaTime/5f, ForceMode.VelocityChange);

				// With spinStart 10, spin is applied while the distance travelled is between 10
				// and 20, and then stops.
				if (distanceTravelled > spinStart*2) {
					isSpinning = false;
				}
			}
		}
	}

	protected void OnCollisionEnter(Collision collision) {
		// A hit during a lofted shot ends the curve early, while flat shots keep curving after
		// contact.
		if (isFired && !isFlat)
			isSpinning = false;
	}

	public void ReadyToFire(bool r) {
		// Readying hides the settings; un-readying returns to setup and shows them at the ball.
		isSetupPhase = !r;
		ToggleSettings(!r);
	}

	public void Fire(ShotInfo shotInfo) {
		isFired = true;
		isSetupPhase = false;
		
		//put it away when firing
		settings.transform.position = new Vector3(0,-100,-100);
		settings.RefreshLines();
		settingVisible = false;
	
		//lower the start if higher the power
		spinStart = shotInfo.distanceToGoal * (1 - (1+shotInfo.power) / 4) ;
		//scale forward propulsion by power
		rigidbody.AddForce(shotInfo.direction * (10 * shotInfo.power), ForceMode.VelocityChange);

		//add spin forces
		spinForce = shotInfo.spinDir * 2 * shotInfo.power + windForce.x*Vector3.left;
		// The comparison is exact, so any nonzero spin or wind counts. With distanceToGoal 20 and
		// power 1, spinStart is 20*(1-2/4)=10.
		isSpinning = !spinForce.Equals(Vector3.zero);

		// A direction whose vertical part is below 0.1 counts as flat, which keeps spin alive
		// through collisions.
		isFlat = shotInfo.direction.y < 0.1;

		// The torque about x scales with power, and about y with a hundredth of spin's x; it does
		// not feed spinForce.
		rigidbody.AddTorque(shotInfo.power, shotInfo.spinDir.x/100, 0);
	}
	
	/// <summary>
	/// Ignored during setup, so only a ready or fired ball can be moved.
	/// </summary>
	public void BallReset(Vector3 toPos) {
		if(!isSetupPhase) {
			transform.position = toPos;
			Reset();
		}
	}

	public void BallReset() {
		if(!isSetupPhase) {
			transform.position = initialPosition;
			Reset();
		}
	}

	/// <summary>
	/// Undoes time scale, collider, parenting, scale, kinematic state and motion, clears the flight
	/// flags and distance, then puts the ball to sleep.
	/// </summary>
	private void Reset() {
		Time.timeScale = 1;
		collider.enabled = true;
		transform.parent = null;
		transform.localScale = this.initialScale;
		rigidbody.isKinematic = false;
		transform.rotation = Quaternion.identity;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity= Vector3.zero;
		isSpinning = false;
		isSetupPhase = true;
		isFired = false;
		isStopping = false;
		distanceTravelled = 0;
		rigidbody.Sleep();
	}

	/// <summary>
	/// Forward means a larger world z than at start.
	/// </summary>
	public bool HasMovedForward() {
		return transform.position.z > initialPosition.z;
	}
	public bool HasMovedForwardFrom(Vector3 fromPos) {
		return transform.position.z > fromPos.z;
	}

	private void ToggleSettings() {
		ToggleSettings(!settingVisible);
	}

	private void ToggleSettings(bool show) {
		if(show)
			settings.transform.position = transform.position;
		else
			settings.transform.position = new Vector3(0,-100,-100);
		settings.RefreshLines();
		settingVisible = show;
	}

	public void Explode() {
		rigidbody.Sleep();
	}

	/// <summary>
	/// Multiplies together the reciprocals of every ancestor's local scale: a parent at 2 under a
	/// grandparent at 0.5 gives 1. A zero scale component gives infinity.
	/// </summary>
	private Vector3 GetParentScale() {
		Vector3 parentsScale = Vector3.one;
		Transform parentTransform = null;
		if(transform.parent) {
			parentTransform = transform.parent;
		}
		while(parentTransform) {
			parentsScale.x *= 1/parentTransform.localScale.x;
			parentsScale.y *= 1/parentTransform.localScale.y;
			parentsScale.z *= 1/parentTransform.localScale.z;
			if(parentTransform.parent) {
				parentTransform = parentTransform.parent;
			} else {
				parentTransform = null;
			}
		}
		return parentsScale;
	}

	// Use this to set the global scale of objects in spite of parent scalings
	public void SetScale(Vector3 globalScale) {
		// For example, a global scale of 1 under a parent scaled 2 gives a local scale of 0.5.
		Vector3 parentScale = GetParentScale();
		transform.localScale = new Vector3(globalScale.x*parentScale.x,
		                                   globalScale.y*parentScale.y,
		                                   globalScale.z*parentScale.z);
	}

	void Brake() {
		rigidbody.isKinematic = true;
		rigidbody.isKinematic = false;
	}
}
