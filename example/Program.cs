// The start: plays Unity's part for the game's scripts. It loads the menu, then reads one command a
// line from standard input, running frames between them, until the input ends.
using System;
using System.Globalization;
using UnityEngine;
using me.load.unity.cosmo;

public static class Program {
	public static void Main() {
		Debug.isDebugBuild = true;
		Screen.width = 1280;
		Screen.height = 720;
		// Starts out connecting; the connect command later moves it to connected and dispatches
		// player_connected.
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTING;
		Scenes.Register();
		Application.LoadLevel("StartScene");
		// Runs the loaded menu before any command is read.
		Engine.Run(1);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Runs of spaces give no empty words, so a blank line yields none and is skipped
			// without being echoed.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			// A missing argument, a bad number or an unknown command only prints a cannot line,
			// and reading goes on.
			try {
				Execute(words);
			} catch (Exception e) {
				Console.WriteLine("cannot " + line + ": " + e.Message);
			}
			// Every command, failed or not, is followed by half a unit of engine time.
			Engine.Run(0.5f);
		}
	}

	static void Execute(string[] words) {
		switch (words[0]) {
			case "press":
				GameObject target = GameObject.Find(words[1]);
				if (target == null) throw new ArgumentException("no active object " + words[1]);
				// Down, then 0.1 of engine time, then up, then click.
				target.SendMessage("OnPress", true);
				Engine.Run(0.1f);
				target.SendMessage("OnPress", false);
				target.SendMessage("OnClick");
				break;
			case "wait":
				// Invariant culture, so 0.5 parses the same under any locale.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "load":
				Application.LoadLevel(words[1]);
				break;
			case "move":
				// In move Name X Y, the second number is the cell's Y, which lies along z.
				Unit(words[1]).Move(new Point(int.Parse(words[2]), int.Parse(words[3])));
				break;
			case "shoot":
				Unit(words[1]).Shoot(Unit(words[2]));
				break;
			case "endturn":
				SceneManager.Instance.EndTurn();
				break;
			case "connect":
				// The state is set before the dispatch, so listeners see the player as connected.
				GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
				GooglePlayConnection.instance.dispatch("player_connected");
				GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
				break;
			case "show":
				Console.WriteLine("scene: " + Application.loadedLevelName);
				foreach (GameObject go in Engine.Objects) {
					UILabel label = go.GetComponent<UILabel>();
					if (label != null && go.activeInHierarchy) Console.WriteLine(go.name + ": " + label.text);
				}
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	static Unit Unit(string name) {
		// An unknown name gives null from Find and fails here; Main's catch reports it.
		return GameObject.Find(name).GetComponent<Unit>();
	}
}
