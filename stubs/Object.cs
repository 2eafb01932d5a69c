// Stand-in for the Unity engine: objects, game objects and components, with Unity's null test,
// cloning of whole hierarchies and lookups by type.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum PrimitiveType { Plane }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type type;

	public RequireComponent(Type type) { this.type = type; }
}

public class Object {
	internal bool destroyed;

	public virtual string name { get; set; }

	public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

	public static bool operator ==(Object a, Object b) {
		if (!a || !b)
			return !a && !b;
		return ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public override bool Equals(object o) { return o is Object && this == (Object)o; }
	public override int GetHashCode() { return base.GetHashCode(); }

	/// <summary>
	/// Clones the whole hierarchy of a game object, or of a component's object, into the scene and
	/// wakes it once it is complete.
	/// </summary>
	public static Object Instantiate(Object original) {
		Component c = original as Component;
		GameObject source = c ? c.gameObject : (GameObject)original;
		Engine.holding++;
		// The copy keeps the source's name, while Unity appends "(Clone)" to the name of the
		// cloned root.
		GameObject copy = Clone(source, null);
		Engine.Release();
		return c ? copy.components[source.components.IndexOf(c)] : copy;
	}

	static GameObject Clone(GameObject source, Transform parent) {
		GameObject go = new GameObject(source.name);
		go.tag = source.tag;
		go.layer = source.layer;
		go.active = source.active;
		go.transform.parent = parent;
		go.transform.localPosition = source.transform.localPosition;
		go.transform.localRotation = source.transform.localRotation;
		go.transform.localScale = source.transform.localScale;
		foreach (Component c in source.components) {
			if (c is Transform)
				continue;
			// MemberwiseClone copies fields shallowly, so a reference that points into the source
			// hierarchy still points there in the copy; Unity remaps such references to the
			// matching cloned objects.
			Component copy = (Component)c.MemberwiseClone();
			MonoBehaviour mb = copy as MonoBehaviour;
			if (mb) {
				mb.awoken = false;
				mb.started = false;
			}
			go.Attach(copy);
		}
		foreach (Transform t in source.transform)
			Clone(t.gameObject, go.transform);
		return go;
	}

	/// <summary>
	/// The object is taken out of the scene at once here, whereas Unity defers the actual
	/// destruction until the end of the current frame.
	/// </summary>
	public static void Destroy(Object o) {
		if (!o)
			return;
		GameObject go = o as GameObject;
		if (go) {
			foreach (Transform t in go.transform)
				Destroy(t.gameObject);
			go.transform.parent = null;
			foreach (Component c in go.components.ToArray())
				Engine.Leave(c);
			Engine.objects.Remove(go);
		} else {
			Component c = (Component)o;
			c.gameObject.components.Remove(c);
			Engine.Leave(c);
		}
		o.destroyed = true;
	}

	/// <summary>
	/// Returns an array of the asked type, in creation order, from the active objects of the scene.
	/// </summary>
	public static Object[] FindSceneObjectsOfType(Type type) {
		List<Object> found = new List<Object>();
		if (type == typeof(GameObject)) {
			foreach (GameObject go in Engine.objects)
				if (go.active)
					found.Add(go);
		} else {
			foreach (Component c in Engine.components)
				if (type.IsInstanceOfType(c) && c.gameObject.active)
					found.Add(c);
		}
		Array result = Array.CreateInstance(type, found.Count);
		for (int i = 0; i < found.Count; i++)
			result.SetValue(found[i], i);
		return (Object[])result;
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool inScene;
	Transform t;

	public bool active = true;
	public string tag = "Untagged";
	public int layer;

	public GameObject(string name) {
		this.name = name;
		inScene = true;
		Engine.objects.Add(this);
		t = (Transform)AddComponent(typeof(Transform));
	}

	public Transform transform { get { return t; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	public Component GetComponent(Type type) {
		foreach (Component c in components)
			if (type.IsInstanceOfType(c))
				return c;
		return null;
	}

	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

	public Component GetComponent(string type) {
		foreach (Component c in components)
			if (c.GetType().Name == type)
				return c;
		return null;
	}

	public T[] GetComponents<T>() where T : Component {
		return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
	}

	public Component GetComponentInChildren(Type type) {
		Component[] all = GetComponentsInChildren(type);
		return all.Length > 0 ? all[0] : null;
	}

	public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

	public Component[] GetComponentsInChildren(Type type) {
		List<Component> found = new List<Component>();
		Collect(this, type, found);
		Array result = Array.CreateInstance(type, found.Count);
		for (int i = 0; i < found.Count; i++)
			result.SetValue(found[i], i);
		return (Component[])result;
	}

	public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T)); }

	static void Collect(GameObject go, Type type, List<Component> found) {
		if (!go.active)
			return;
		foreach (Component c in go.components)
			if (type.IsInstanceOfType(c))
				found.Add(c);
		foreach (Transform child in go.transform)
			Collect(child.gameObject, type, found);
	}

	/// <summary>
	/// Adds the component after those that its RequireComponent attributes name; a behaviour wakes
	/// at once unless a scene or a clone is still being built.
	/// </summary>
	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!GetComponent(r.type))
				AddComponent(r.type);
		Component c = (Component)Activator.CreateInstance(type);
		Attach(c);
		return c;
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	internal void Attach(Component c) {
		c.gameObject = this;
		components.Add(c);
		if (inScene)
			Engine.Enter(c);
	}

	public void SendMessage(string method, object value = null) {
		Engine.Send(this, method, value, true);
	}

	public static GameObject Find(string name) {
		foreach (GameObject go in Engine.objects)
			if (go.active && go.name == name)
				return go;
		return null;
	}

	public static GameObject CreatePrimitive(PrimitiveType type) {
		GameObject go = new GameObject(type.ToString());
		go.AddComponent<MeshRenderer>();
		// The plane gets a flat 10 by 10 box collider and no MeshFilter, whereas Unity's plane has
		// a MeshFilter, a MeshRenderer and a MeshCollider.
		go.AddComponent<BoxCollider>().size = new Vector3(10, 0, 10);
		return go;
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }

	public override string name {
		get { return gameObject.name; }
		set { gameObject.name = value; }
	}

	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Collider collider { get { return gameObject.collider; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Camera camera { get { return gameObject.camera; } }
	public Animation animation { get { return gameObject.animation; } }

	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
	public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

	public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public void Invoke(string method, float time) {
		Engine.invokes.Add(new Engine.Invocation { target = this, method = method, at = Time.time + time });
	}

	public void CancelInvoke(string method) {
		Engine.invokes.RemoveAll(i => i.target == this && i.method == method);
	}
}
}
