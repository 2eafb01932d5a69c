/*
 * Shows on the attached TextMesh the seconds since Count(true) was called, refreshing it each
 * frame until Count(false) freezes the last value shown.
 */
using UnityEngine;

public class Counter : MonoBehaviour {
	float time;
	bool count;
	
	TextMesh tm;

	void Awake() {
		tm = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		if (count) {
			tm.text = "" + (Time.time - time);
		}

	}
	
	public void Count(bool en) {
		if (en) {
			time = Time.time;
			tm.text = "0";
		}
		count = en;
	}

}
