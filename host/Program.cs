// The example host: it plays Unity's part for the scripts. It registers the scenes, loads the first
// one and reads commands from standard input, a line each.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	public static TextWriter output = Console.Out;

	public static void Main(string[] args) {
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) {
		}
		// Unity writes the saved data when the application quits.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Runs one command; returns false when it is quit.
	/// </summary>
	public static bool Run(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "click":
			Press(rest, 0, 0, Engine.frameTime);
			break;
		case "drag":
			string[] drag = rest.Split(' ');
			Press(drag[0], Number(drag[1]), Number(drag[2]), 0.5f);
			break;
		case "gui":
			Engine.PressButton(rest);
			Engine.Frame();
			break;
		case "send":
			string[] message = rest.Split(new[] { ' ' }, 2);
			MessageReceiver receiver = MessageReceiver.Instance();
			if (receiver)
				receiver.SendMessage(message[0], message.Length > 1 ? message[1] : null);
			else
				output.WriteLine("no receiver");
			break;
		case "wait":
			Engine.Play(Number(rest));
			break;
		case "show":
			output.WriteLine("scene " + Application.loadedLevelName);
			foreach (TextMesh tm in GameObject.FindSceneObjectsOfType(typeof(TextMesh)))
				if (tm.renderer.enabled)
					output.WriteLine(tm.name + ": " + tm.text.Replace("\n", "\\n"));
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			output.WriteLine("unknown command " + words[0]);
			break;
		}
		return true;
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Press(string name, float dx, float dy, float seconds) {
		foreach (GameObject go in GameObject.FindSceneObjectsOfType(typeof(GameObject)))
			if (go.name == name && Engine.Press(go, dx, dy, seconds))
				return;
		output.WriteLine("no target " + name);
	}
}
