// The example host's scene list, in Unity's build order, and the helpers that build a scene's
// objects in code. Objects are named after the field that holds them, buttons after their method.
using System.Reflection;
using UnityEngine;

public static partial class Scenes {
	public static void Register() {
		Engine.sceneLoaded = name => Program.output.WriteLine("scene " + name);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("CountryPickScene", CountryPickScene);
		Engine.AddScene("ChampionshipScene", ChampionshipScene);
		Engine.AddScene("GameScene", GameScene);
		Engine.AddScene("ShopScene", ShopScene);
		Engine.AddScene("CashShopScene", CashShopScene);
		Engine.AddScene("HelpScene", HelpScene);
		Engine.AddScene("AboutScene", AboutScene);
		Engine.AddScene("TestScene", TestScene);
	}

	static GameObject Obj(string name, Transform parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// An object with a renderer, and with a box collider of the given size unless it is zero.
	/// </summary>
	static GameObject Box(string name, Transform parent, float x, float y, float z, float size) {
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		if (size > 0)
			go.AddComponent<BoxCollider>().size = Vector3.one * size;
		return go;
	}

	static TextMesh Text(string name, Transform parent, float x, float y, float z, string text) {
		TextMesh tm = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	/// <summary>
	/// A clickable button that carries a methodName, named after it.
	/// </summary>
	static T Button<T>(string method, Transform parent, float x, float y, float z) where T : MonoBehaviour {
		T b = Box(method, parent, x, y, z, 1).AddComponent<T>();
		typeof(T).GetField("methodName").SetValue(b, method);
		return b;
	}

	static Camera MainCamera(float x, float y, float z) {
		GameObject go = Obj("Main Camera", null, x, y, z);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
}
