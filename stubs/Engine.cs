// Stand-in for the Unity engine: the player loop, the scene list and the input that the host feeds
// in. Messages reach private methods by name; an exception in one is logged and the loop goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	internal class Invocation {
		public MonoBehaviour target;
		public string method;
		public float at;
	}

	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Component> components = new List<Component>();
	internal static List<Invocation> invokes = new List<Invocation>();
	internal static int holding;
	static List<MonoBehaviour> waking = new List<MonoBehaviour>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
	internal static int loadedLevel = -1;
	internal static int pendingLevel = -1;
	internal static AsyncOperation pendingOperation;
	internal static string guiLabel;

	public const float frameTime = 1 / 60f;

	/// <summary>
	/// Called with the scene's name after each load.
	/// </summary>
	public static Action<string> sceneLoaded;

	public static void AddScene(string name, Action build) {
		scenes.Add(new KeyValuePair<string, Action>(name, build));
	}

	internal static int SceneIndex(string name) {
		return scenes.FindIndex(s => s.Key == name);
	}

	internal static string SceneName(int index) {
		return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
	}

	/// <summary>
	/// Destroys the scene's objects and builds the named scene at once; its behaviours wake when the
	/// whole scene stands.
	/// </summary>
	public static void LoadScene(string name) {
		int index = SceneIndex(name);
		if (index < 0) {
			Debug.LogError("Scene '" + name + "' is not in the scene list");
			return;
		}
		foreach (GameObject go in objects.ToArray())
			if (!go.transform.parent)
				Object.Destroy(go);
		invokes.Clear();
		loadedLevel = index;
		holding++;
		scenes[index].Value();
		Release();
		if (sceneLoaded != null)
			sceneLoaded(name);
	}

	/// <summary>
	/// Takes an object and its children out of the scene, as a template that Instantiate clones.
	/// </summary>
	public static void MakeTemplate(GameObject go) {
		go.inScene = false;
		objects.Remove(go);
		foreach (Component c in go.components) {
			components.Remove(c);
			waking.Remove(c as MonoBehaviour);
		}
		foreach (Transform t in go.transform)
			MakeTemplate(t.gameObject);
	}

	internal static void Enter(Component c) {
		components.Add(c);
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb && holding > 0)
			waking.Add(mb);
		else if (mb)
			Wake(mb);
	}

	internal static void Release() {
		if (--holding > 0)
			return;
		while (waking.Count > 0) {
			MonoBehaviour mb = waking[0];
			waking.RemoveAt(0);
			Wake(mb);
		}
	}

	static void Wake(MonoBehaviour mb) {
		if (mb && mb.gameObject.active && !mb.awoken) {
			mb.awoken = true;
			Call(mb, "Awake", null);
		}
	}

	internal static void Leave(Component c) {
		components.Remove(c);
		c.destroyed = true;
	}

	static MethodInfo Find(Type type, string name, bool withArgument) {
		string key = type.FullName + "." + name + withArgument;
		MethodInfo found;
		if (methods.TryGetValue(key, out found))
			return found;
		for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0))
					found = m;
		methods[key] = found;
		return found;
	}

	/// <summary>
	/// Calls the named method of one component, if it has one; returns whether it had.
	/// </summary>
	internal static bool Call(Component c, string method, object argument) {
		MethodInfo m = Find(c.GetType(), method, argument != null);
		if (m == null)
			return false;
		try {
			m.Invoke(c, argument == null ? null : new object[] { argument });
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
		}
		return true;
	}

	/// <summary>
	/// Sends a message to every component of the object, enabled or not.
	/// </summary>
	internal static void Send(GameObject go, string method, object argument, bool requireReceiver) {
		bool received = false;
		foreach (Component c in go.components.ToArray())
			if (c)
				received |= Call(c, method, argument);
		if (!received && requireReceiver)
			Debug.LogError("SendMessage " + method + " has no receiver on " + go.name);
	}

	static void Pass(string method) {
		foreach (Component c in components.ToArray()) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb && mb.started && mb.enabled && mb.gameObject.active)
				Call(mb, method, null);
		}
	}

	/// <summary>
	/// Plays one frame of 1/60 s: Start where due, fixed steps with physics, Update, the invokes
	/// that are due, LateUpdate and OnGUI; a scene load asked for during the frame ends it.
	/// </summary>
	public static void Frame() {
		StartPending();
		Time.deltaTime = frameTime * Time.timeScale;
		Time.time += Time.deltaTime;
		while (Time.fixedTime + Time.fixedDeltaTime <= Time.time) {
			Time.fixedTime += Time.fixedDeltaTime;
			Pass("FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
		}
		Pass("Update");
		foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			if (invokes.Remove(i) && i.target)
				Call(i.target, i.method, null);
		Pass("LateUpdate");
		Pass("OnGUI");
		guiLabel = null;
		if (pendingLevel >= 0) {
			string name = SceneName(pendingLevel);
			pendingLevel = -1;
			LoadScene(name);
			if (pendingOperation != null)
				pendingOperation.isDone = true;
			pendingOperation = null;
		}
	}

	static void StartPending() {
		foreach (Component c in components.ToArray()) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb && mb.awoken && !mb.started && mb.enabled && mb.gameObject.active) {
				mb.started = true;
				Call(mb, "Start", null);
			}
		}
	}

	public static void Play(float seconds) {
		for (int i = 0; i < Math.Round(seconds / frameTime); i++)
			Frame();
	}

	static bool HasCollider(GameObject go) {
		Collider c = go.collider;
		if (go.active && c && c.enabled)
			return true;
		foreach (Transform t in go.transform)
			if (HasCollider(t.gameObject))
				return true;
		return false;
	}

	/// <summary>
	/// Presses the mouse on the object, which takes it only while it or a child has an enabled
	/// collider; plays the frames of the drag, moving the mouse by dx and dy in all, and releases.
	/// </summary>
	public static bool Press(GameObject go, float dx, float dy, float seconds) {
		if (!HasCollider(go))
			return false;
		StartPending();
		Send(go, "OnMouseDown", null, false);
		int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
		for (int i = 0; i < frames; i++) {
			Input.mousePosition += new Vector3(dx / frames, dy / frames, 0);
			Frame();
		}
		Send(go, "OnMouseUp", null, false);
		return true;
	}

	/// <summary>
	/// Presses the OnGUI button with this label in the next frame.
	/// </summary>
	public static void PressButton(string label) {
		guiLabel = label;
	}
}

public static class Time {
	public static float time;
	public static float deltaTime;
	public static float fixedTime;
	public static float fixedDeltaTime = 0.02f;
	public static float timeScale = 1;
}

public class AsyncOperation {
	public bool isDone;
}

public static class Application {
	public static int loadedLevel { get { return Engine.loadedLevel; } }
	public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }

	public static void LoadLevel(string name) {
		int index = Engine.SceneIndex(name);
		if (index < 0)
			Debug.LogError("Scene '" + name + "' is not in the scene list");
		else
			Engine.pendingLevel = index;
	}

	public static void LoadLevel(int index) {
		LoadLevel(Engine.SceneName(index));
	}

	public static AsyncOperation LoadLevelAsync(string name) {
		LoadLevel(name);
		if (Engine.SceneIndex(name) < 0)
			return null;
		Engine.pendingOperation = new AsyncOperation();
		return Engine.pendingOperation;
	}
}

public static class Input {
	public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
}

public static class Screen {
	public const int width = 480;
	public const int height = 320;
}

public static class GUI {
	public static bool Button(Rect position, string text) {
		if (Engine.guiLabel != text)
			return false;
		Engine.guiLabel = null;
		return true;
	}
}
}
