/*
 * Drives the start menu through the stub engine and plugins and checks what each button does:
 * localized labels, scene loads, continuing a saved game, the leaderboard during sign-in, the
 * settings window, the market link, the debug buttons and the reminder notifications. Each test
 * begins with Game.Menu, so it starts from a reset engine. Effects outside the engine are read
 * from what the stubs print (through Game.Output), from PlayerPrefs or from the plugin's pending
 * notifications.
 */
using System.Collections.Generic;
using UnityEngine;
using me.load.unity.cosmo;
using Xunit;

public class MenuTests {
	[Fact]
	public void OpeningLocalizesCreatesSingletonsOnceAndReschedulesReminders() {
		StartScene menu = Game.Menu();
		Assert.Equal("Play", menu.PlayLabel.text);
		Assert.Equal("Leaderboard", menu.LeaderboardLabel.text);
		Assert.True(menu.Play.gameObject.activeSelf);
		Assert.False(menu.Continue.gameObject.activeSelf);
		Assert.False(menu.GivedMoney.gameObject.activeSelf);
		Assert.True(menu.BuyButton.gameObject.activeSelf);
		Assert.Equal(-4.444f + 70, menu.LeftObj.transform.localPosition.x, 2);
		Assert.Equal(4.444f, menu.RightObj.transform.position.x, 2);
		Assert.NotNull(GameObject.Find("MusicPrefab"));
		Assert.NotNull(GameObject.Find("LevelLoaderPrefab"));
		// A copy of the reminders from the first load, used after the reload to check that all of
		// them were replaced.
		List<LocalNotificationTemplate> before = AndroidNotificationManager.instance.LoadPendingNotifications(false);

		Screen.width = 1024;
		Screen.height = 768;
		// A second load of the same scene at another screen size; kept objects survive it, so the
		// menu must not create them again.
		Application.LoadLevel("StartScene");
		Engine.Frame();
		// Assert.Single fails on zero matches and on more than one, so this checks that each kept
		// object exists exactly once after two loads.
		foreach (string name in new[] { "GameSettingsGO", "PrefabsLibraryGO", "AchivePrefab", "Versions", "LocalNotificationsManager", "WindowsManager" })
			Assert.Single(Engine.Objects, go => go.name == name);
		Assert.Equal(0, StartScene.Instance.LeftObj.transform.localPosition.x);
		List<LocalNotificationTemplate> after = AndroidNotificationManager.instance.LoadPendingNotifications(false);
		// The reload leaves exactly these two reminders, in this order.
		Assert.Equal(new[] { "Your squad is waiting", "Your squad misses you" }, after.ConvertAll(n => n.title));
		// Ids from the stub plugin only grow, so new ids here mean every reminder from the first
		// load was cancelled and scheduled again.
		Assert.DoesNotContain(after, n => before.Exists(b => b.id == n.id));
	}

	[Fact]
	public void PlayLoadsMissionSelectOnTheFirstTapOnly() {
		StartScene menu = Game.Menu();
		Game.Press("Play");
		Assert.True(GameSettings.Instance.StartSceneFirstMissionSelect);
		Assert.Equal("SelectMission", Application.loadedLevelName);
		// Loading another level first means a second GoPlay that loaded SelectMission would show
		// up in loadedLevelName.
		Application.LoadLevel("Elsewhere");
		menu.GoPlay();
		Assert.Equal("Elsewhere", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueRestoresTheSavedMissionAtItsDifficultyOrSelectsAMission() {
		Game.Menu();
		// With a mission state stored but no saved game, Continue is expected to open
		// SelectMission.
		GameSettings.Instance.SetMissionState("mission1", MissionState.OneStar);
		Application.LoadLevel("StartScene");
		Engine.Frame();
		Game.Press("Continue");
		Assert.Equal("SelectMission", Application.loadedLevelName);

		// A saved game on Hard at round 3; the test expects the first field of the statistics
		// string, 4, to come back as UserTurnsMade.
		Game.SaveGame("mission1", MissionDifficulty.Hard, 3, "4|100", "0|1|0|0|0|0|0|1|0|0|0|0;0|0|0|1|0|0|0|0|0|0|0|0");
		Application.LoadLevel("StartScene");
		Engine.Frame();
		Game.Press("Continue");
		Assert.Equal("mission1", Application.loadedLevelName);
		Assert.Equal(MissionDifficulty.Hard, MissionsInfo.CurMissionDifficulty);
		Assert.Equal(3, SceneManager.Instance.RoundId);
		Assert.Equal(4, StatisticsManager.UserTurnsMade);
	}

	[Fact]
	public void AchievementsLoadsItsScene() {
		Game.Menu();
		Game.Press("Achivements");
		Assert.Equal("Achivement", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardWaitsForTheSignInBehindTheLoadingDots() {
		// Menu runs one frame, so time is 0.02 s here; Run(0.4) below takes it to 0.42 s and
		// Run(1.2) to 1.62 s, and the dots are checked at those times.
		StartScene menu = Game.Menu(GPConnectionState.STATE_CONNECTING);
		Assert.True(menu.LoadingRoot.activeSelf);
		Assert.Equal("Signing in", menu.LoadingText.text);
		Engine.Run(0.4f);
		Assert.Equal("Signing in.", menu.LoadingText.text);
		Engine.Run(1.2f);
		Assert.Equal("Signing in", menu.LoadingText.text);
		// While the state is still connecting, pressing Leaderboard must print nothing about the
		// leaderboards.
		Assert.DoesNotContain("leaderboards", Game.Output(() => Game.Press("Leaderboard")));

		// dispatch only calls the listeners the menu registered; GooglePlayConnection.state stays
		// STATE_CONNECTING.
		GooglePlayConnection.instance.dispatch("player_connected");
		Assert.True(menu.Leaderboard.collider.enabled);
		Assert.Equal("Button - OK", menu.Leaderboard.GetComponent<UISprite>().spriteName);
		Assert.Contains("would show the leaderboards", Game.Output(() => Game.Press("Leaderboard")));
		GooglePlayConnection.instance.dispatch("player_disconnected");
		Assert.False(menu.LoadingRoot.activeSelf);

		// A fresh menu that is still connecting; reporting the loaded saves is expected to hide
		// the loading dots as well.
		menu = Game.Menu(GPConnectionState.STATE_CONNECTING);
		GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
		Assert.False(menu.LoadingRoot.activeSelf);
	}

	[Fact]
	public void SettingsOpensItsWindowOnPressAndAtStartWhenAsked() {
		StartScene menu = Game.Menu();
		Game.Press("Settings");
		// Instantiate adds "(Clone)" to the copied name, and the window must sit under
		// parentOptions.
		Assert.Single(Engine.Objects, go => go.name == "SettingsWindow(Clone)" && go.transform.parent == menu.parentOptions.transform);
		StartScene.settingsWindow = true;
		Application.LoadLevel("StartScene");
		// The window from the press was destroyed by the load, and a load runs only Awake, so no
		// window exists until the frame below runs Start.
		Assert.DoesNotContain(Engine.Objects, go => go.name == "SettingsWindow(Clone)");
		Engine.Frame();
		// Cleared before the asserts, so a failure does not leave the flag set; Game.Menu also
		// clears it.
		StartScene.settingsWindow = false;
		Assert.Single(Engine.Objects, go => go.name == "SettingsWindow(Clone)");
	}

	[Fact]
	public void BuyOpensTheMarket() {
		Game.Menu();
		Assert.Contains("would open market://details?id=game", Game.Output(() => Game.Press("Buy")));
	}

	[Fact]
	public void DebugButtonsClearProgressRebuildSettingsAndGiveMoneyAndStars() {
		Game.Menu(debug: true);
		PlayerPrefs.SetInt("unit_ul_8", 2);
		PlayerPrefs.SetInt("TutorialState", 1);
		GameSettings settings = GameSettings.Instance;
		// Menu leaves the connection disconnected, so the failure message is expected; at 1046 the
		// state is set to connected and the success message is expected.
		Assert.Contains("Cloud Data Remove Failed!", Game.Output(() => Game.Press("DeleteUpgrades")));
		Assert.False(PlayerPrefs.HasKey("unit_ul_8") || PlayerPrefs.HasKey("TutorialState"));
		// The old GameSettings compares equal to null because the stub treats destroyed objects as
		// null, and a new instance has taken its place.
		Assert.True(settings == null && GameSettings.Instance != null);

		Game.Press("GiveMoney");
		Assert.Equal(20000000, PlayerPrefs.GetInt("money"));
		Game.Press("GiveStars");
		Assert.Equal(MissionState.ThreeStar, GameSettings.Instance.GetMissionState("mission29"));
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Assert.Contains("Cloud Data Removed!", Game.Output(() => Game.Press("DeleteStars")));
		Assert.Equal(MissionState.Locked, GameSettings.Instance.GetMissionState("mission1"));
		Assert.False(PlayerPrefs.HasKey("missions_count"));
	}

	[Fact]
	public void ClosingTheMenuQuits() {
		StartScene menu = Game.Menu();
		Assert.Contains("would quit", Game.Output(menu.CloseWndHandler));
	}

	[Fact]
	public void RemindersAreScheduledLocalizedAndCancelledByTheirTypeAndTheCallersId() {
		Game.Menu();
		LocalNotificationManager manager = LocalNotificationManager.Instance;
		AndroidNotificationManager plugin = AndroidNotificationManager.instance;
		manager.ScheduleVisitNotification(NotificationTypes.OneWeek, manager.OneWeekTime);
		// The two reminders the menu schedules at start come first, so the week reminder is at
		// index 2; 604800 is 7 × 24 × 3600 seconds.
		LocalNotificationTemplate week = plugin.LoadPendingNotifications(false)[2];
		Assert.Equal("A week has passed since your last battle. Come back!", week.message);
		Assert.Equal(604800, week.seconds);

		// Cancelling OneDay with id 5 is expected to leave all three reminders pending.
		manager.CancelNotification(NotificationTypes.OneDay, 5);
		Assert.Equal(3, plugin.LoadPendingNotifications(false).Count);
		// Cancelling OneWeek with id -1 is expected to leave the menu's "Your squad is waiting"
		// reminder first in the list.
		manager.CancelNotification(NotificationTypes.OneWeek, -1);
		Assert.Equal("Your squad is waiting", plugin.LoadPendingNotifications(false)[0].title);

		manager.CancelNotification(NotificationTypes.OneWeek, -1);
		manager.CancelNotification(NotificationTypes.OneDay, -1);
		plugin.ScheduleLocalNotification("left from before", "", 1);
		// A notification scheduled straight on the plugin is also gone after cancelling None with
		// -1, so the pending list is empty.
		manager.CancelNotification(NotificationTypes.None, -1);
		Assert.Empty(plugin.LoadPendingNotifications(false));
	}
}
