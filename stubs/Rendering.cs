// Stand-in for the Unity engine: renderers, materials, text, cameras, animation, sound and the
// Resources folder. Nothing is drawn; each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public class Texture : Object { }

public class Texture2D : Texture { }

public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
	Dictionary<string, object> properties = new Dictionary<string, object>();

	public Material() { name = "Default"; }

	public Material(Material source) {
		name = source.name;
		color = source.color;
		mainTexture = source.mainTexture;
		properties = new Dictionary<string, object>(source.properties);
	}

	public void SetColor(string property, Color c) { properties[property] = c; }
	public void SetTextureOffset(string property, Vector2 offset) { properties[property + "Offset"] = offset; }
	public void SetTextureScale(string property, Vector2 scale) { properties[property + "Scale"] = scale; }
}

/// <summary>
/// material is this renderer's own copy, made on first use; sharedMaterial is the shared one.
/// </summary>
public class Renderer : Component {
	public bool enabled = true;
	Material shared = new Material();
	bool own;

	public Material sharedMaterial {
		get { return shared; }
		set { shared = value; own = false; }
	}

	public Material material {
		get {
			if (!own) {
				shared = new Material(shared ?? new Material());
				own = true;
			}
			return shared;
		}
		set { sharedMaterial = value; }
	}
}

public class MeshRenderer : Renderer { }

public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	Vector3[] positions = new Vector3[0];

	public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	public void SetWidth(float start, float end) { }
}

public class Mesh : Object {
	public Vector3[] vertices;
	public Color[] colors;
	public int[] triangles;
}

public class MeshFilter : Component {
	public Mesh mesh;
}

[RequireComponent(typeof(MeshRenderer))]
public class TextMesh : Component {
	public string text = "";
}

public class Camera : Behaviour {
	public float nearClipPlane = 0.3f;

	public static Camera main {
		get {
			foreach (Component c in Engine.components) {
				Camera cam = c as Camera;
				if (cam && cam.enabled && cam.gameObject.active && cam.gameObject.tag == "MainCamera")
					return cam;
			}
			return null;
		}
	}
}

public class Projector : Behaviour {
	public float orthographicSize = 0.15f;
}

public class AudioSource : Behaviour {
	public void Play() { }
}

public class ParticleSystem : Component {
	public void Play() { }
	public void Stop() { }
}

public class AnimationClip : Object {
	public float length;

	public AnimationClip(string name, float length) {
		this.name = name;
		this.length = length;
	}
}

public class AnimationState {
	public AnimationClip clip;
	public bool enabled;
	public float startTime;

	public float length { get { return clip.length; } }
}

/// <summary>
/// Plays named clips: one at a time, with a queue that takes over when the current clip ends.
/// </summary>
public class Animation : Behaviour {
	public AnimationClip clip;
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	Queue<string> queued = new Queue<string>();
	AnimationState current;

	public void AddClip(AnimationClip c, string name) {
		states[name] = new AnimationState { clip = c };
		if (clip == null)
			clip = c;
	}

	public AnimationState this[string name] {
		get {
			if (current != null && queued.Count > 0 && Time.time >= current.startTime + current.length)
				Play(queued.Dequeue(), false);
			AnimationState s;
			states.TryGetValue(name, out s);
			return s;
		}
	}

	public AnimationClip GetClip(string name) { return this[name].clip; }

	public bool Play() { return Play(clip.name); }
	public bool Play(string name) { return Play(name, true); }

	bool Play(string name, bool clearQueue) {
		Halt();
		if (clearQueue)
			queued.Clear();
		if (!states.TryGetValue(name, out current))
			return false;
		current.enabled = true;
		current.startTime = Time.time;
		return true;
	}

	public void PlayQueued(string name) { queued.Enqueue(name); }
	public void CrossFade(string name, float fadeLength) { Play(name); }

	public void Stop() {
		Halt();
		current = null;
		queued.Clear();
	}

	void Halt() {
		foreach (AnimationState s in states.Values)
			s.enabled = false;
	}
}

public static class Resources {
	static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

	public static Object Load(string path) {
		return Load(path, typeof(Object));
	}

	/// <summary>
	/// Loads a .mat file as a Material and a .png file as a Texture2D from the Resources folder
	/// beside the program, each named after its file; a missing file gives null.
	/// </summary>
	public static Object Load(string path, Type type) {
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		Object o;
		if (!loaded.TryGetValue(path, out o)) {
			if (File.Exists(file + ".mat"))
				o = new Material();
			else if (File.Exists(file + ".png"))
				o = new Texture2D();
			if (o)
				o.name = Path.GetFileName(path);
			loaded[path] = o;
		}
		return type.IsInstanceOfType(o) ? o : null;
	}
}
}
