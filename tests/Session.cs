using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scenes the way typed input does, on a player whose saved data is fresh.
/// </summary>
public static class Session {
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	static readonly string[] keys = { "IsChampSaved", "CurrentPhase", "PlayerLadderPos", "PlayerNation", "CurrentNations",
		"SavedGroupScores", "CurrentRound", "RoundsWon", "GroupName", "CurrentScorePlayer", "CurrentScoreOpponent", "PlayerMoney", "PlayerControl",
		"PlayerSpin", "CashShopStatus" };

	static Session() {
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Scenes.Register();
	}

	public static void Fresh() {
		foreach (string key in keys)
			PlayerPrefs.DeleteKey(key);
		PlayerPrefs.Save();
		Global.player = new Player();
		Global.championship = null;
		Global.matchInfo = null;
		Global.cashStatus = 0;
		Global.gameState = Global.GameState.ChampNew;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Loads the scene and runs the commands; returns what the host printed.
	/// </summary>
	public static string Run(string scene, params string[] commands) {
		StringWriter output = new StringWriter();
		Program.output = output;
		if (scene != null)
			Engine.LoadScene(scene);
		foreach (string c in commands)
			Program.Run(c);
		return output.ToString();
	}

	public static string Continue(params string[] commands) {
		return Run(null, commands);
	}

	/// <summary>
	/// Starts the host as its own program on the same saved data and feeds it the commands.
	/// </summary>
	public static string Restart(string scene, params string[] commands) {
		ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location + " " + scene) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		info.Environment["UNITY_PLAYERPREFS"] = prefs;
		using (Process p = Process.Start(info)) {
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	public static T Find<T>() where T : Component {
		return (T)GameObject.FindSceneObjectsOfType(typeof(T))[0];
	}

	public static GameObject Named(string name) {
		return GameObject.Find(name);
	}
}
