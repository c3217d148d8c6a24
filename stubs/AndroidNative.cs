// Stand-in for the Android native plugin: local notifications, the Google Play connection, saved games
// and leaderboards. A device and a sign-in service are not here: notifications are kept pending in
// memory, the connection changes state only when the host says so, and a save succeeds only while
// connected.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotificationTemplate {
	public int id;
	public string title;
	public string message;
	public int seconds;
}

public class AndroidNotificationManager {
	public static readonly AndroidNotificationManager instance = new AndroidNotificationManager();

	List<LocalNotificationTemplate> m_Pending = new List<LocalNotificationTemplate>();
	int m_LastId;

	public int ScheduleLocalNotification(string title, string message, int seconds) {
		m_Pending.Add(new LocalNotificationTemplate { id = ++m_LastId, title = title, message = message, seconds = seconds });
		return m_LastId;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs) {
		m_Pending.RemoveAll(n => n.id == id);
	}

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) {
		return new List<LocalNotificationTemplate>(m_Pending);
	}

	public void HideAllNotifications() { }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection {
	public static readonly GooglePlayConnection instance = new GooglePlayConnection();
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	Dictionary<string, Action> m_Listeners = new Dictionary<string, Action>();

	public void addEventListener(string eventName, Action listener) {
		Action listeners;
		m_Listeners.TryGetValue(eventName, out listeners);
		m_Listeners[eventName] = listeners + listener;
	}

	public void removeEventListener(string eventName, Action listener) {
		Action listeners;
		if (m_Listeners.TryGetValue(eventName, out listeners)) m_Listeners[eventName] = listeners - listener;
	}

	/// <summary>For the host: raises player_connected or player_disconnected.</summary>
	public void dispatch(string eventName) {
		Action listeners;
		if (m_Listeners.TryGetValue(eventName, out listeners)) listeners();
	}
}

public class GP_SpanshotLoadResult {
	public bool isSuccess;
}

public class GooglePlaySavedGamesManager {
	public static readonly GooglePlaySavedGamesManager instance = new GooglePlaySavedGamesManager();
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;

	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime) {
		if (ActionGameSaveResult != null) {
			ActionGameSaveResult(new GP_SpanshotLoadResult { isSuccess = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED });
		}
	}

	/// <summary>For the host: the player's saves have been loaded.</summary>
	public void LoadAvailableSavedGames() {
		if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(new GP_SpanshotLoadResult { isSuccess = true });
	}
}

public class GooglePlayManager {
	public static readonly GooglePlayManager instance = new GooglePlayManager();

	public void ShowLeaderBoardsUI() { Console.WriteLine("GooglePlayManager: would show the leaderboards"); }
}
