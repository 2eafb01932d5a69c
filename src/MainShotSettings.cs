/*
 * Draws the aiming gizmo for a shot. ShotSettingsAngle sets the curve's bend and length, and
 * ShotSettingsDir sets this object's rotation. Each drag calls ChangeLength and RefreshLines.
 * Awake creates three lines: a colored curve, a shadow copy 0.2 below it, and a vertical drop line
 * from the arrow to the floor. RefreshLines rebuilds both curves from the two indicators' local
 * positions, points the arrow along the curve, and flattens the shadow. GetSpinAngle and
 * GetDirection turn the current settings into shot parameters.
 */
using UnityEngine;

public class MainShotSettings : MonoBehaviour {
	public ShotSettingsAngle angleIndicator;
	public ShotSettingsDir dirIndicator;
	
	protected CustomLineRenderer line;
	protected LineRenderer indicatorLine;
	protected LineRenderer shadowLine;

	public Transform indicatorLineMarker;
	public Transform floor;
	private float floorY;

	private Color endColor = Color.red;
	private Quaternion dirArrowQuaternionAdjust = Quaternion.Euler(90, 180, 0);

	private int vertexNum = 15;

	private void Awake () {
		GameObject lineObj;

		lineObj = new GameObject("Shot settings line");
		lineObj.transform.parent = transform;
		lineObj.transform.localRotation = Quaternion.Euler(0,0,0);
		lineObj.transform.localPosition = Vector3.zero;
		lineObj.transform.localScale = Vector3.one;
		line	= lineObj.AddComponent(typeof(CustomLineRenderer)) as CustomLineRenderer;
		line.GetComponent<MeshRenderer>().material = Resources.Load("Materials/Other/VertexColored") as Material;
		// The curve needs vertexNum + 1 points: index 0 at the origin through index vertexNum just
		// beyond the arrow.
		line.SetVertexCount(vertexNum+1);
		line.SetWidth(.3f, .3f);

		lineObj = new GameObject("Shot indicator line");
		lineObj.transform.parent = transform;
		indicatorLine	= lineObj.AddComponent(typeof(LineRenderer)) as LineRenderer;
		indicatorLine.material = Resources.Load("Materials/SolidMats/SolidBlack") as Material;
		indicatorLine.SetVertexCount(2);
		indicatorLine.SetWidth(.02f, .02f);

		lineObj = new GameObject("Shot settings line shadow");
		lineObj.transform.parent = transform;
		shadowLine	= lineObj.AddComponent(typeof(LineRenderer)) as LineRenderer;
		shadowLine.material = Resources.Load("Materials/SolidMats/TransparentBlack50") as Material;
		shadowLine.SetVertexCount(vertexNum+1);
		shadowLine.SetWidth(.1f, .1f);
		shadowLine.useWorldSpace = false;
		
		// Offsets the shadow below the curve. useWorldSpace is off so this local offset moves it.
		lineObj.transform.localPosition = new Vector3(0, -.2f, 0);
		lineObj.transform.localScale = Vector3.one;
		lineObj.transform.localRotation = Quaternion.Euler(0,0,0);

		// The floor height is read once here, so moving the floor later does not move the drop
		// marker.
		floorY = floor.position.y;
	}
	
	private void Start () {
		RefreshLines();

		Color yellowRed = Color.Lerp(Color.yellow, Color.red, 0.66f);
		line.SetColor(Color.yellow, yellowRed);
		angleIndicator.ChangeColor(Color.Lerp(Color.yellow, yellowRed, 0.5f));
		dirIndicator.ChangeColor(yellowRed);
		ResetSettings();
	}

	private void Update () {
		
	}

	public void ChangeLength(float mult){
		// Angle indicator
		Vector3 pos = angleIndicator.transform.localPosition;
		// Power becomes the z of the angle indicator and twice that for the arrow. For example,
		// power 1.2 puts them at z 1.2 and 2.4.
		angleIndicator.transform.localPosition = new Vector3(pos.x, pos.y, mult);
		// Direction indicator
		dirIndicator.transform.localPosition = new Vector3(0,0,2*mult);
		// Line color
		Color yellowRed = Color.Lerp(Color.yellow, endColor, mult/1.5f);
		line.SetColor(Color.yellow, yellowRed);
		// Ind color
		dirIndicator.ChangeColor(yellowRed);
		angleIndicator.ChangeColor(Color.Lerp(Color.yellow, yellowRed, 0.5f));
	}

	public void RefreshLines(){
		// Rebuilds both curves as two parabolic pieces. With vertexNum 15, vertex 7 is the angle
		// indicator, vertex 14 is the arrow and vertex 15 is the tail.
		line.SetPosition(0, Vector3.zero);
		shadowLine.SetPosition(0, Vector3.zero);

		Vector3 angleS = angleIndicator.transform.localPosition;

		float funcT = 0;

		// ORIGIN TO ANGLE CURVE

		for(int i = 1; i < vertexNum/2; i++){
			// For i = 1..6, funcT = 2i/15. x = ax·t·(2 - t) rises to the indicator's x at t = 1,
			// while z grows linearly toward it.
			funcT = i*2f/vertexNum;
			line.SetPosition(
				i, 
				new Vector3 (
					-angleS.x * funcT * (funcT-2),
					0,
					funcT * angleS.z
				)
			);
			shadowLine.SetPosition(
				i, 
				new Vector3 (
					-angleS.x * funcT * (funcT-2),
					0,
					funcT * angleS.z
				)
			);
		}
		line.SetPosition(vertexNum/2, angleIndicator.transform.localPosition);
		shadowLine.SetPosition(vertexNum/2, angleIndicator.transform.localPosition);

		// ANGLE TO DIRECTION CURVE
		for (int i = vertexNum/2+1; i < vertexNum-1; i++){
			// For i = 8..13, funcT runs from 1/15 to 11/15. x = ax·(1 - t²) bends back toward 0 as
			// z approaches 2·az, the arrow's spot.
			funcT = 2f*i/vertexNum - 1f;
			line.SetPosition(
				i,
				new Vector3 (
					-angleS.x * (funcT*funcT - 1),
					0,
					angleS.z * (funcT+1)
				)
			);
			shadowLine.SetPosition(
				i,
				new Vector3 (
					-angleS.x * (funcT*funcT - 1),
					0,
					angleS.z * (funcT+1)
				)
			);
		}

		// PUT THE ARROW
		line.SetPosition(vertexNum-1, dirIndicator.transform.localPosition);
		shadowLine.SetPosition(vertexNum-1, dirIndicator.transform.localPosition);

		// LAST CURVE TO CENTER
		Vector3 dirDir = new Vector3(
				-angleS.x * funcT * funcT + angleS.x,
				0,
				funcT * angleS.z + angleS.z
			) - dirIndicator.transform.localPosition;
		// ROTATE THE ARROW
		dirIndicator.transform.localRotation = Quaternion.LookRotation(dirDir) * dirArrowQuaternionAdjust;
		// Last point
		line.SetPosition(vertexNum, dirIndicator.transform.localPosition - (dirDir/3f));
		// The tail continues a third of that segment past the arrow, away from the curve.
		shadowLine.SetPosition(vertexNum, dirIndicator.transform.localPosition - (dirDir/3f));


		// Indicator arrow
		Vector3 indPos = new Vector3(dirIndicator.transform.position.x, floorY, dirIndicator.transform.position.z);
		indicatorLine.SetPosition(0, dirIndicator.transform.position);
		indicatorLine.SetPosition(1, indPos);
		indicatorLineMarker.position = indPos;
		indicatorLineMarker.rotation = Quaternion.Euler(90, dirIndicator.transform.rotation.eulerAngles.y, dirIndicator.transform.rotation.eulerAngles.z);


		// ORIENT SHADOW DIRECTION


		Vector3 rotation = transform.rotation.eulerAngles;
		// The shadow keeps only yaw and roll, so it stays flat on the ground while the aim
		// pitches.
		shadowLine.transform.rotation= Quaternion.Euler(0, rotation.y, rotation.z);
		
		
		// The shadow shrinks by cos(pitch). For example, the default pitch of -20° gives about
		// 0.94. Euler angles of 340 and -20 give the same cosine.
		float shadowSize = Mathf.Cos(-Mathf.Deg2Rad*rotation.x);
		
		shadowLine.transform.localScale = new Vector3(
			shadowSize,
			shadowSize,
			shadowSize
		);
	}

	public Vector3 GetSpinAngle(){
		// Spin is twice the angle indicator's angle, negated, on the x axis only.
		return new Vector3(-angleIndicator.angle * 2, 0, 0);
	}

	public Vector3 GetDirection(){
		return transform.rotation * Vector3.forward;
	}
	
	/// <summary>
	/// The indicators reset first, so ChangeLength uses the restored power 1 and RefreshLines draws
	/// the default curve.
	/// </summary>
	public void ResetSettings(){
		angleIndicator.Reset();
		dirIndicator.Reset();
		ChangeLength(angleIndicator.power);
		RefreshLines();
	}
}
