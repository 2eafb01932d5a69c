// Stand-in for the Unity engine: plain physics with axis-aligned boxes. Awake bodies fall and move
// on each fixed step; a box that begins to overlap another sends OnTriggerEnter or
// OnCollisionEnter to both objects, and a solid contact pushes the body out and bounces it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum ForceMode { Force, VelocityChange }

public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger;

	public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
}

public class BoxCollider : Collider {
	public Vector3 center = Vector3.zero;
	public Vector3 size = Vector3.one;

	public override Bounds bounds {
		get {
			// Rotation is ignored, so a turned box keeps its unrotated extents; Unity's bounds
			// enclose the rotated box.
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}
}

public struct ContactPoint {
	public Vector3 point;
}

public class Collision {
	public Transform transform;
	public ContactPoint[] contacts;
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public bool isKinematic;
	internal bool sleeping;
	Vector3 force, torque;
	internal List<Collider> touching = new List<Collider>();

	public Vector3 position {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public void Sleep() {
		sleeping = true;
		velocity = angularVelocity = force = torque = Vector3.zero;
	}

	public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
	public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

	public void AddForce(Vector3 f, ForceMode mode) {
		if (isKinematic)
			return;
		sleeping = false;
		if (mode == ForceMode.VelocityChange)
			velocity += f;
		else
			force += f;
	}

	public void AddTorque(float x, float y, float z) {
		sleeping = false;
		torque += new Vector3(x, y, z);
	}

	internal void Step(float dt) {
		velocity += (Physics.gravity + force) * dt;
		// angularVelocity builds up but never turns the transform, unlike Unity, where it rotates
		// the body.
		angularVelocity += torque * dt;
		force = torque = Vector3.zero;
		Vector3 move = velocity * dt;
		int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / 0.1f));
		for (int i = 0; i < steps && !isKinematic; i++) {
			transform.position += move / steps;
			Physics.Touch(this);
		}
	}
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	const float contactSlop = 0.01f;
	static HashSet<int> ignoredLayers = new HashSet<int>();

	public static void IgnoreLayerCollision(int layer1, int layer2) {
		ignoredLayers.Add(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
	}

	internal static void Step(float dt) {
		foreach (Component c in Engine.components.ToArray()) {
			Rigidbody rb = c as Rigidbody;
			if (rb && rb.gameObject.active && !rb.isKinematic && !rb.sleeping)
				rb.Step(dt);
		}
	}

	static bool Overlap(Bounds a, Bounds b, float slop) {
		for (int i = 0; i < 3; i++)
			if (a.min[i] > b.max[i] + slop || b.min[i] > a.max[i] + slop)
				return false;
		return true;
	}

	static bool Active(Collider c) {
		return c && c.enabled && c.gameObject.active;
	}

	/// <summary>
	/// Checks the body's box against every other enabled collider: a pair that begins to overlap
	/// gets its message, and a solid one pushes the body out along the shallowest axis, reversing
	/// and halving its velocity there. Pairs stay touching within a small slop, so a resting body
	/// does not collide anew.
	/// </summary>
	internal static void Touch(Rigidbody rb) {
		Collider own = rb.collider;
		foreach (Component c in Engine.components.ToArray()) {
			Collider other = c as Collider;
			if (!Active(own) || rb.isKinematic)
				break;
			if (!Active(other) || other.gameObject == rb.gameObject)
				continue;
			int l1 = rb.gameObject.layer, l2 = other.gameObject.layer;
			if (ignoredLayers.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2)))
				continue;
			Bounds a = own.bounds, b = other.bounds;
			bool touched = rb.touching.Contains(other);
			if (!Overlap(a, b, touched ? contactSlop : 0)) {
				// Separating only drops the pair: no OnTriggerExit or OnCollisionExit is sent, nor
				// any Stay message, unlike Unity.
				rb.touching.Remove(other);
				continue;
			}
			if (own.isTrigger || other.isTrigger) {
				if (!touched) {
					rb.touching.Add(other);
					Engine.Send(rb.gameObject, "OnTriggerEnter", other, false);
					Engine.Send(other.gameObject, "OnTriggerEnter", own, false);
				}
				continue;
			}
			Vector3 point = Vector3.zero;
			int axis = 0;
			float depth = float.MaxValue, sign = 1;
			for (int i = 0; i < 3; i++) {
				point[i] = (Math.Max(a.min[i], b.min[i]) + Math.Min(a.max[i], b.max[i])) / 2;
				float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
				if (Math.Min(up, down) < depth) {
					depth = Math.Min(up, down);
					axis = i;
					sign = up < down ? 1 : -1;
				}
			}
			if (depth > 0) {
				Vector3 push = Vector3.zero;
				push[axis] = depth * sign;
				rb.transform.position += push;
				Vector3 v = rb.velocity;
				if (v[axis] * sign < 0)
					v[axis] = -v[axis] / 2;
				rb.velocity = v;
			}
			if (!touched) {
				rb.touching.Add(other);
				Collision hit = new Collision { transform = other.transform, contacts = new ContactPoint[] { new ContactPoint { point = point } } };
				Engine.Send(rb.gameObject, "OnCollisionEnter", hit, false);
				hit = new Collision { transform = rb.transform, contacts = hit.contacts };
				Engine.Send(other.gameObject, "OnCollisionEnter", hit, false);
			}
		}
	}
}
}
