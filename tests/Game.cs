/*
 * Builds the start menu from a clean engine state and gives the tests helpers to drive it: loading
 * mission1, finding units, pressing buttons, capturing console output and writing a saved game
 * into PlayerPrefs. Menu resets the engine, which destroys even kept objects and clears
 * PlayerPrefs and time. It then empties the notification plugin, resets static fields that outlive
 * a scene load, registers the scenes, loads StartScene and runs one frame. Every other helper that
 * starts a game goes through Menu. The state they touch is static, so the assembly attribute turns
 * off parallel test runs.
 */
using System;
using System.IO;
using UnityEngine;
using me.load.unity.cosmo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, afresh for each test.</summary>
public static class Game {
	public static StartScene Menu(GPConnectionState state = GPConnectionState.STATE_DISCONNECTED, bool debug = false) {
		Engine.Reset();
		// Engine.Reset does not touch the plugin's in-memory list, so reminders scheduled by an
		// earlier test are cancelled here.
		foreach (LocalNotificationTemplate n in AndroidNotificationManager.instance.LoadPendingNotifications(false))
			AndroidNotificationManager.instance.CancelLocalNotification(n.id, true);
		Debug.isDebugBuild = debug;
		// Static fields survive Engine.Reset and scene loads, so each is set back to its starting
		// value before the menu is built.
		StartScene.settingsWindow = false;
		UIButtonClick.difficultyLevel = 0;
		MissionsInfo.LastWinMissionIndex = -1;
		Screen.width = 1280;
		Screen.height = 720;
		// Set before the scene loads, so the menu's Awake and Start see this connection state from
		// the first frame.
		GooglePlayConnection.state = state;
		Scenes.Register();
		Application.LoadLevel("StartScene");
		// LoadLevel has already run Awake; this frame runs Start and then the first Update on the
		// menu's behaviours.
		Engine.Frame();
		return StartScene.Instance;
	}

	/// <summary>mission1 loaded from the menu, before its first frame.</summary>
	public static Mission Mission1() {
		Menu();
		Application.LoadLevel("mission1");
		// Awake ran inside LoadLevel, so Instance is already set, but no frame has run Start yet.
		return Mission.Instance;
	}

	public static Mission Started() {
		Mission mission = Mission1();
		// This one frame runs the mission's Start and its first Update.
		Engine.Frame();
		return mission;
	}

	public static Unit UnitNamed(string name) {
		// Find skips inactive objects and returns null for a missing name, so an absent unit
		// throws NullReferenceException here.
		return GameObject.Find(name).GetComponent<Unit>();
	}

	/// <summary>Press and release, as NGUI's camera sends them, then the button's animation.</summary>
	public static void Press(string name) {
		GameObject button = GameObject.Find(name);
		button.SendMessage("OnPress", true);
		// With DeltaTime 0.02, Run(0.1) steps t through 0.01, 0.03, 0.05, 0.07 and 0.09, which is
		// 5 frames; Run(0.3) below makes 15.
		Engine.Run(0.1f);
		button.SendMessage("OnPress", false);
		Engine.Run(0.3f);
	}

	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Restoring in finally keeps the console from staying redirected when the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>The state GameSettings reads back for an unfinished mission.</summary>
	public static void SaveGame(string mission, MissionDifficulty difficulty, int round, string statistics, string factions) {
		// These keys and the value formats are the ones the tests pass in; difficulty is stored as
		// its enum's int.
		PlayerPrefs.SetString("saved_mission", mission);
		PlayerPrefs.SetInt("saved_difficulty", (int)difficulty);
		PlayerPrefs.SetInt("saved_round", round);
		PlayerPrefs.SetString("saved_statistics", statistics);
		PlayerPrefs.SetString("saved_statistics_factions", factions);
	}
}
