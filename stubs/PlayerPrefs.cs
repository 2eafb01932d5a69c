// Stand-in for the Unity engine: PlayerPrefs kept in a text file, a key and its value a line. The
// path is the environment variable UNITY_PLAYERPREFS, else PlayerPrefs.txt in the working
// directory; the first use reads it and Save writes every key.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public static class PlayerPrefs {
	static Dictionary<string, string> values;

	static string path {
		get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; }
	}

	static Dictionary<string, string> Values {
		get {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						string[] pair = line.Split('\t');
						if (pair.Length == 2)
							values[pair[0]] = pair[1];
					}
			}
			return values;
		}
	}

	public static int GetInt(string key) { return GetInt(key, 0); }

	public static int GetInt(string key, int defaultValue) {
		string s;
		int i;
		return Values.TryGetValue(key, out s) && int.TryParse(s, out i) ? i : defaultValue;
	}

	public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

	public static string GetString(string key) {
		string s;
		return Values.TryGetValue(key, out s) ? s : "";
	}

	public static void SetString(string key, string value) { Values[key] = value; }

	public static void DeleteKey(string key) { Values.Remove(key); }

	public static void Save() {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> pair in Values)
			lines.Add(pair.Key + "\t" + pair.Value);
		File.WriteAllLines(path, lines);
	}
}
}
