// A replacement for iTween, the free Unity tweening script, written for this project from its
// callers: each tween is a component on the tweened object that waits its delay, then runs over its
// time on scaled time, eased as named, and sends oncomplete when it ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInOutCubic, easeInOutQuad, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	string type, tweenName, onupdate, oncomplete;
	GameObject oncompletetarget;
	float time, delay, elapsed, cycleStart, last;
	EaseType ease;
	LoopType loop;
	bool local, by, begun, reverse, paused;
	bool[] mask = new bool[3];
	Vector3 start, to, amount;
	Quaternion turn;
	Vector3[] path;
	Renderer[] renderers;
	float[] alphaFrom, alphaTo;
	float alpha;

	/// <summary>
	/// An odd argument count silently drops the last key here, while iTween's Hash logs an error
	/// and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	static float F(object o) {
		return Convert.ToSingle(o);
	}

	static iTween Launch(GameObject target, string type, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.time = args.Contains("time") ? F(args["time"]) : 1;
		t.delay = args.Contains("delay") ? F(args["delay"]) : 0;
		// Without an easetype this stub runs linear, while iTween defaults to easeOutExpo, which
		// this enum lacks.
		t.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		t.tweenName = args["name"] as string;
		t.onupdate = args["onupdate"] as string;
		t.oncomplete = args["oncomplete"] as string;
		t.oncompletetarget = args["oncompletetarget"] as GameObject;
		return t;
	}

	/// <summary>
	/// The whole vector under key, else the present value with the axes that x, y and z name.
	/// </summary>
	Vector3 Axes(Hashtable args, string key, Vector3 present) {
		if (args.Contains(key)) {
			mask[0] = mask[1] = mask[2] = true;
			return (Vector3)args[key];
		}
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.Contains(axes[i])) {
				present[i] = F(args[axes[i]]);
				mask[i] = true;
			}
		return present;
	}

	Vector3 Value {
		get { return type == "scale" ? transform.localScale : (local ? transform.localPosition : transform.position); }
		set {
			if (type == "scale")
				transform.localScale = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	static iTween To(GameObject target, string type, string key, Hashtable args) {
		iTween t = Launch(target, type, args);
		t.to = t.Axes(args, key, t.Value);
		return t;
	}

	static void From(GameObject target, string type, string key, Hashtable args) {
		iTween t = Launch(target, type, args);
		Vector3 given = t.Axes(args, key, t.Value);
		t.to = t.Value;
		t.Value = given;
	}

	static void By(GameObject target, string type, Hashtable args) {
		iTween t = Launch(target, type, args);
		t.by = true;
		t.amount = t.Axes(args, "amount", Vector3.zero);
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween t = To(target, "move", "position", args);
		t.path = args["path"] as Vector3[];
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject target, Hashtable args) { From(target, "move", "position", args); }
	public static void MoveBy(GameObject target, Hashtable args) { By(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { To(target, "scale", "scale", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { From(target, "scale", "scale", args); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void RotateBy(GameObject target, Hashtable args) { By(target, "rotate", args); }
	public static void RotateBy(GameObject target, Vector3 amount, float time) { RotateBy(target, Hash("amount", amount, "time", time)); }
	public static void PunchPosition(GameObject target, Hashtable args) { By(target, "punch", args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { By(target, "shake", Hash("amount", amount, "time", time)); }

	public static void FadeTo(GameObject target, Hashtable args) {
		Launch(target, "color", args).alpha = F(args["amount"]);
	}

	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("amount", alpha, "time", time)); }

	public static void FadeFrom(GameObject target, Hashtable args) {
		iTween t = Launch(target, "color", args);
		t.Fade();
		for (int i = 0; i < t.renderers.Length; i++)
			t.SetAlpha(i, F(args["amount"]));
	}

	public static void FadeFrom(GameObject target, float alpha, float time) { FadeFrom(target, Hash("amount", alpha, "time", time)); }

	public static void ColorTo(GameObject target, Hashtable args) {
		// Only the a key is read, so ColorTo fades alpha alone, whereas iTween also tweens the r,
		// g, b and color keys.
		Launch(target, "color", args).alpha = F(args["a"]);
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		iTween t = Launch(target, "value", args);
		t.start = new Vector3(F(args["from"]), 0, 0);
		t.to = new Vector3(F(args["to"]), 0, 0);
	}

	static void Each(GameObject target, Func<iTween, bool> match, Action<iTween> act) {
		foreach (iTween t in target.GetComponents<iTween>())
			if (match(t))
				act(t);
	}

	public static void Stop(GameObject target) { Each(target, t => true, t => Destroy(t)); }
	public static void Stop(GameObject target, string type) { Each(target, t => t.type == type, t => Destroy(t)); }
	public static void StopByName(GameObject target, string name) { Each(target, t => t.tweenName == name, t => Destroy(t)); }
	public static void Pause(GameObject target) { Each(target, t => true, t => t.paused = true); }
	public static void Resume(GameObject target) { Each(target, t => true, t => t.paused = false); }

	void Fade() {
		renderers = GetComponentsInChildren<Renderer>();
		alphaFrom = new float[renderers.Length];
		alphaTo = new float[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
			alphaFrom[i] = alphaTo[i] = renderers[i].material.color.a;
	}

	void SetAlpha(int i, float a) {
		Color c = renderers[i].material.color;
		c.a = a;
		renderers[i].material.color = c;
	}

	void Begin() {
		begun = true;
		if (type == "color") {
			bool from = renderers != null;
			float[] targets = alphaTo;
			Fade();
			for (int i = 0; i < renderers.Length; i++)
				alphaTo[i] = from ? targets[i] : alpha;
		} else if (type == "move" && by) {
			amount = transform.rotation * amount;
		} else if (type == "rotate") {
			turn = transform.localRotation;
		} else if (type != "value") {
			start = by ? transform.position : Value;
		}
	}

	void Apply(float e) {
		switch (type) {
		case "color":
			for (int i = 0; i < renderers.Length; i++)
				if (renderers[i])
					SetAlpha(i, alphaFrom[i] + (alphaTo[i] - alphaFrom[i]) * e);
			break;
		case "value":
			if (onupdate != null)
				SendMessage(onupdate, start.x + (to.x - start.x) * e);
			break;
		case "rotate":
			transform.localRotation = turn * Quaternion.Euler(amount * 360 * e);
			break;
		case "shake":
			transform.position = start + Vector3.Scale(UnityEngine.Random.insideUnitSphere, amount) * (1 - e);
			break;
		case "punch":
			// Punch here is one decaying bump out and back, while iTween's punch swings back and
			// forth around the start as it settles.
			transform.position = start + amount * (Mathf.Sin(Mathf.PI * e) * (1 - e));
			break;
		default:
			if (by) {
				transform.position += amount * (e - last);
			} else if (path != null) {
				// Path points are joined by straight segments, each taking an equal share of the
				// eased time, while iTween moves along a smooth curve through them.
				float at = e * (path.Length - 1);
				int i = Math.Min((int)at, path.Length - 2);
				transform.position = Vector3.Lerp(path[i], path[i + 1], at - i);
			} else {
				Vector3 v = Value;
				for (int i = 0; i < 3; i++)
					if (mask[i])
						v[i] = start[i] + (to[i] - start[i]) * e;
				Value = v;
			}
			break;
		}
		last = e;
	}

	void Update() {
		if (paused)
			return;
		// Time here is always scaled, because the ignoretimescale key that iTween offers is not
		// read.
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun) {
			Begin();
			cycleStart = delay;
		}
		float p = time > 0 ? (elapsed - cycleStart) / time : 1;
		if (p < 1) {
			Apply(Ease(reverse ? 1 - p : p));
			return;
		}
		Apply(reverse ? 0 : 1);
		cycleStart = elapsed;
		if (loop == LoopType.pingPong) {
			reverse = !reverse;
		} else if (loop == LoopType.loop) {
			last = 0;
			if (type == "rotate")
				turn = transform.localRotation;
		} else {
			Destroy(this);
			if (oncomplete != null)
				(oncompletetarget ?? gameObject).SendMessage(oncomplete);
		}
	}

	float Ease(float t) {
		const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1;
		switch (ease) {
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: return 1 + (t - 1) * (t - 1) * (t - 1);
		case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
		case EaseType.easeInOutSine: return (1 - Mathf.Cos(Mathf.PI * t)) / 2;
		case EaseType.easeInBack: return c3 * t * t * t - c1 * t * t;
		case EaseType.easeOutBack: return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
		case EaseType.easeInOutBack:
			return t < 0.5f ? 2 * t * 2 * t * ((c2 + 1) * 2 * t - c2) / 2 : ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (2 * t - 2) + c2) + 2) / 2;
		case EaseType.easeOutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3) + 1);
		default: return t;
		}
	}
}
