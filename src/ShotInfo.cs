/*
 * Holds one shot's parameters. The constructor scales power and derives a difficulty score.
 * AdjustByError then rotates the direction by random error angles.
 */
using UnityEngine;

[System.Serializable]
public class ShotInfo {

	public Vector3 initialPos;
	public Vector3 direction;
	public float power;
	public Vector3 spinDir;
	public Vector2 windDir;
	public float distanceToGoal;

	public float error;
	public float errorx;
	public float errory;
	public float errorCap = 50f;

	public float difficulty;
	public float flightTime;

	public ShotInfo(Vector3 iniPos, Vector3 dir, float pow, Vector3 spin, float dis, Vector2 wind){
		this.initialPos = iniPos;
		this.direction = dir;
		// The stored power is 1.5 times the input, but difficulty uses the raw value.
		this.power = pow * 1.5f;
		this.spinDir = spin;
		this.distanceToGoal = dis;
		this.windDir = wind;
		// For example, pow 1, wind.y -0.5 and spin magnitude 30 give 1 + 0.5 + 1 = 2.5.
		this.difficulty = pow + Mathf.Abs(wind.y) + spin.magnitude/30f;
	}

	public void AdjustByError(float err) {
		this.error = err;
		// The horizontal error has a random sign, while errory is never negative. Each is at most
		// err × 50 degrees; for example, err 0.2 gives up to 10°.
		this.errorx = Random.value*error*errorCap * (Random.Range(0, 2)==0?-1:1);
		this.errory = Random.value*error*errorCap;
		this.direction = Quaternion.Euler(this.errorx, this.errory, 0) * this.direction;
	}
}
