// Stand-in for the Unity engine: the transform hierarchy, with local and world position, rotation
// and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localScl = Vector3.one;
	Transform parentTransform;
	List<Transform> children = new List<Transform>();

	public Vector3 localPosition {
		get { return localPos; }
		set { localPos = value; }
	}

	public Quaternion localRotation {
		get { return localRot; }
		set { localRot = value; }
	}

	public Vector3 localScale {
		get { return localScl; }
		set { localScl = value; }
	}

	public Vector3 position {
		get { return parentTransform ? parentTransform.TransformPoint(localPos) : localPos; }
		set { localPos = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
	}

	public Quaternion rotation {
		get { return parentTransform ? parentTransform.rotation * localRot : localRot; }
		set { localRot = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
	}

	public Vector3 lossyScale {
		get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; }
	}

	/// <summary>
	/// A new parent keeps the world position, rotation and scale.
	/// </summary>
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentTransform)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value)
				value.children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 ps = value ? value.lossyScale : Vector3.one;
			localScl = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
		}
	}

	static float Divide(float a, float b) {
		return b == 0 ? 0 : a / b;
	}

	public Vector3 TransformPoint(Vector3 p) {
		return position + rotation * Vector3.Scale(lossyScale, p);
	}

	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 s = lossyScale;
		Vector3 local = Quaternion.Inverse(rotation) * (p - position);
		return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
	}

	public void LookAt(Transform target) {
		LookAt(target.position);
	}

	public void LookAt(Vector3 target) {
		rotation = Quaternion.LookRotation(target - position);
	}

	/// <summary>
	/// This enumerates a copy of the child list taken at the call, unlike Unity, whose enumerator
	/// reads the live children by index, so reparenting inside a loop behaves differently here.
	/// </summary>
	public IEnumerator GetEnumerator() {
		return children.ToArray().GetEnumerator();
	}
}
}
