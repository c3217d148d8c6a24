/*
 * Runs the main menu scene. Awake tears down leftover roots of the mission-select and achievement
 * screens and creates the game-wide singletons. Start localizes the labels, keeps either Play or
 * Continue, wires the buttons, follows the Google Play connection to unlock the leaderboard,
 * spreads the side panels on wide screens and re-arms the visit notifications. A shared tap
 * counter lets only the first navigation tap load a scene. Debug-only buttons clear or grant
 * progress and overwrite the cloud save.
 */
using UnityEngine;
using System.Collections;
using me.load.unity.cosmo.achivements;


#region TDS
namespace me.load.unity.cosmo {
	public class StartScene : BaseSceneWindow {

		#region Public fields

		public static StartScene Instance;
		/// <summary>
		/// Static, so a value set before the scene loads survives; when true, Start opens the
		/// settings window right away.
		/// </summary>
		public static bool settingsWindow = false;
		
		public UIButtonClick Play;
		public UIButtonClick Continue;
		public UIButtonClick Achivements;
		public UIButtonClick Leaderboard;
		public UIButtonClick Settings;
		public UIButtonClick BuyButton;

		public UILabel PlayLabel;
		public UILabel ContinueLabel;
		public UILabel AchivementsLabel;
		public UILabel LeaderboardLabel;
		public UILabel SettingsLabel;
		public UILabel BuyLabel;
		
		public GameObject settingsPrefab; 
		public GameObject prefabsLibraryPrefab; 
		public GameObject MusicPrefab;
		public GameObject LevelLoaderPrefab;
		
		public GameObject LocalNotificationPrefab;

		public GameObject WindowsManagerPrefab;

		public GameObject AchivePrefab;
		
		public GameObject achivementList;

		public GameObject settings;

		public GameObject parent;

		public GameObject parentOptions;

		public UIButtonClick DeletAllUpgrades;
		public UIButtonClick DeleteAllStars;
		public UIButtonClick GivedMoney;
		public UIButtonClick GiveAllStart;
		
		public GameObject LeftObj;
		public GameObject RightObj;

		public GameObject LoadingRoot;
		public UILabel LoadingText;

		#endregion

		#region Public methods
		
		protected override void Awake() {
			base.Awake();
			
			Instance = this;


			if(SelectMission.Instance != null) {
				// The roots of those screens can still exist when the menu loads, so they are
				// destroyed here.
				Destroy(SelectMission.Instance.MainParent);
			}

			if(AchivementWindow.Instance != null) {
				Destroy(AchivementWindow.Instance.parent);
			}
			
			Utils.InitLog();

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// create game singleton objects if not exist
			Utils.createSingleton("GameSettingsGO", settingsPrefab);
			Utils.createSingleton("MusicPrefab", MusicPrefab);
			Utils.createSingleton("LevelLoaderPrefab", LevelLoaderPrefab);
			Utils.createSingleton("PrefabsLibraryGO", prefabsLibraryPrefab);

			// Reads PrefabsLibrary.Instance, so it has to run after the PrefabsLibraryGO singleton
			// is created.
			Utils.createSingleton("AchivePrefab", PrefabsLibrary.Instance.AchivePrefab);
			Utils.createSingleton("Versions", PrefabsLibrary.Instance.Versions);
			
			Utils.createSingleton("LocalNotificationsManager", LocalNotificationPrefab);

			Utils.createSingleton("WindowsManager", WindowsManagerPrefab);
			// Versions is created just before this check, so Instance is already set when a
			// Versions prefab exists; the buy button is shown only for a test version.
			if(Versions.Instance != null && Versions.Instance.TestVesrion) {
				BuyButton.gameObject.SetActive(true);
			}
		}

		private void Start() {
			PlayLabel.text = LocalizationManager.GetText("StartSceneStartText");
			ContinueLabel.text = LocalizationManager.GetText("StartSceneContinueText");
			AchivementsLabel.text = LocalizationManager.GetText("StartSceneAchivementsText");
			LeaderboardLabel.text = LocalizationManager.GetText("StartSceneLeaderboardText");
			SettingsLabel.text = LocalizationManager.GetText("StartSceneSettingsText");
			BuyLabel.text = LocalizationManager.GetText("StartSceneBuyText");
			// Stored for LoadingTextAnim, which builds its dotted frames from it.
			m_LoadingText = LocalizationManager.GetText("StartSceneLoading");

			// Only one of Play and Continue stays visible, and only that one gets a callback.
			if(GameSettings.Instance.IsGameToRestore) {
				Play.gameObject.SetActive(false);
				Continue.AddCallback(GoContinue);
			} else {
				Continue.gameObject.SetActive(false);
				Play.AddCallback(GoPlay);
			}
			
			Achivements.AddCallback(GoAchivements);
			
			Settings.AddCallback(GoSettings);
			// When connected, the leaderboard is unlocked now. When still connecting, a loading
			// overlay runs until a disconnect or a saved-game load ends it. In any other state the
			// leaderboard button gets no callback.
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				OnGPPlayerConnected();
			} else if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING) {
				EnableLoading(true);
				GooglePlayConnection.instance.addEventListener("player_connected", OnGPPlayerConnected);
				GooglePlayConnection.instance.addEventListener("player_disconnected", OnGPPlayerDisconnected);
				GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSavesLoaded;
			}
			
			BuyButton.AddCallback(Buy);
			DeletAllUpgrades.AddCallback(DeleteUpgrades);
			DeleteAllStars.AddCallback(DeleteStar);
			GivedMoney.AddCallback(GiveMoney);
			GiveAllStart.AddCallback(GiveStars);

			// Release builds hide the debug buttons; their callbacks stay attached.
			if(!Debug.isDebugBuild){
				DeletAllUpgrades.gameObject.SetActive(false);
				DeleteAllStars.gameObject.SetActive(false);
				GivedMoney.gameObject.SetActive(false);
				GiveAllStart.gameObject.SetActive(false);
			}
			if(settingsWindow) {
				GoSettings();
			}

			// Only wide screens are adjusted: 1920x1080 gives 1.78 and moves the panels, while
			// 1024x768 gives 1.33 and leaves them. LeftObj and RightObj are centered at a quarter
			// and three quarters of the viewport width, then LeftObj is shifted 70 local units
			// right.
			if((float)Screen.width/Screen.height > 1.6f){
				Vector3 pos = Camera.main.ViewportToWorldPoint (new Vector3(0.25f,0.5f,0.0f));
				LeftObj.transform.position = new Vector3(pos.x,LeftObj.transform.position.y,LeftObj.transform.position.z);
				LeftObj.transform.localPosition = new Vector3(LeftObj.transform.localPosition.x + m_LeftObjOffset,LeftObj.transform.localPosition.y,LeftObj.transform.localPosition.z);
				pos = Camera.main.ViewportToWorldPoint (new Vector3(0.75f,0.5f,0.0f));
				RightObj.transform.position = new Vector3(pos.x,RightObj.transform.position.y,RightObj.transform.position.z);
			}
			AndroidNotificationManager.instance.HideAllNotifications ();
			if(LocalNotificationManager.Instance != null){
				LocalNotificationManager.Instance.SeLocalNotificationData ();
				// Both visit reminders are cancelled and scheduled again, so every start of the
				// menu restarts their timers.
				LocalNotificationManager.Instance.CancelNotification(NotificationTypes.OneDay,-1);
				LocalNotificationManager.Instance.CancelNotification(NotificationTypes.OneWeek,-1);
				LocalNotificationManager.Instance.ScheduleVisitNotification(NotificationTypes.OneDay,LocalNotificationManager.Instance.OneDayTime);
				LocalNotificationManager.Instance.ScheduleVisitNotification(NotificationTypes.OneWeek,LocalNotificationManager.Instance.OneWeekTime);
			}
		}

		
		private void OnGPPlayerConnected() {
			Leaderboard.AddCallback(GoLeaderboard);
			// A connection swaps the button sprite and enables its collider; it does not hide the
			// loading overlay.
			Leaderboard.gameObject.GetComponent<UISprite>().spriteName = "Button - OK";
			Leaderboard.collider.enabled = true;
		}
		
		private void OnGPPlayerDisconnected() {
			EnableLoading(false);
		}
		
		private void ActionGameSavesLoaded(GP_SpanshotLoadResult res) {
			// Unsubscribes itself so the overlay is hidden once per subscription.
			GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSavesLoaded;
			EnableLoading(false);
		}

		/// <summary>
		/// The connection and the saved-games event outlive this scene, so its handlers leave them.
		/// </summary>
		private void OnDestroy() {
			GooglePlayConnection.instance.removeEventListener("player_connected", OnGPPlayerConnected);
			GooglePlayConnection.instance.removeEventListener("player_disconnected", OnGPPlayerDisconnected);
			GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSavesLoaded;
		}
		

		
		private void EnableLoading(bool state){
			LoadingRoot.SetActive(state);
			if(state){
				// The enumerator is kept so StopCoroutine later stops this same running instance.
				StartCoroutine(m_LoadingAnim = LoadingTextAnim());
			} else {
				StopCoroutine(m_LoadingAnim);
			}
		}
		
		private IEnumerator LoadingTextAnim(){
			string[] parts = new string[]{
				m_LoadingText,
				string.Format("{0}{1}", m_LoadingText, "."),
				string.Format("{0}{1}", m_LoadingText, ".."),
				string.Format("{0}{1}", m_LoadingText, "...")
			};
			int i = 0;
			while(true){
				LoadingText.text = parts[i];
				// Cycles 0, 1, 2, 3, 0: from i = 3, ++i gives 4 and 4 % 4 is 0. The label shows
				// the text, then the text with one, two and three dots, changing every 0.4 s.
				i = ++i % parts.Length;
				yield return new WaitForSeconds(0.4f);
			}
		}
		
		public void GoPlay() {
				// touchC is never reset in this scene, so only the first of GoPlay, GoContinue and
				// GoAchivements to pass this check loads a scene, and later taps do nothing.
				if(touchC == 0){
					touchC ++;
					GameSettings.Instance.StartSceneFirstMissionSelect = true;
					Application.LoadLevel("SelectMission");
				}
		}

		public void GoContinue() {
			// A saved in-mission state restores that mission directly; without one this falls back
			// to mission select, like GoPlay.
			if(GameSettings.Instance.IsSavedGameState) {
				MissionsInfo.RestoreMission(GameSettings.Instance.SavedMissionName, (MissionDifficulty) GameSettings.Instance.SavedMissionDifficulty);
			} else {
				if(touchC == 0){
					touchC ++;
					GameSettings.Instance.StartSceneFirstMissionSelect = true;
					Application.LoadLevel("SelectMission");
				}
			}
			
			
		}
		
		public void GoAchivements() {
				if(touchC == 0){
					touchC ++;
					Application.LoadLevel("Achivement");
				}
		}
		
		public void GoLeaderboard() {
			GooglePlayManager.instance.ShowLeaderBoardsUI();
		}
		
		public void GoSettings() {
				WindowsManager.Instance.ShowSettingsWindow(parentOptions);
		}

		public void Buy() {
			Application.OpenURL(Versions.Instance.appMarketURL);
		}

		/// <summary>
		/// Toggles whichever of Play and Continue Start kept, plus the achievements and settings
		/// labels; the leaderboard and buy labels are left as they are.
		/// </summary>
		public void EnableText(bool state) {
			if(GameSettings.Instance.IsGameToRestore) {
				ContinueLabel.gameObject.SetActive(state);
			} else {
				PlayLabel.gameObject.SetActive(state);
			}
			AchivementsLabel.gameObject.SetActive(state);
			SettingsLabel.gameObject.SetActive(state);
		}

		private void DeleteUpgrades(){
			// Clears the keys unit_ul_0 through unit_ul_8 and then both tutorial states.
			for(int i = 0; i < 9; i++){
				PlayerPrefs.DeleteKey("unit_ul_" + i);
			}
			PlayerPrefs.DeleteKey("TutorialState");
			PlayerPrefs.DeleteKey("GUITutorialState");
			// Destroying the settings object and removing its prefab from Utils.ObjectInstance
			// lets createSingleton build a new one instead of treating it as existing.
			Destroy(GameObject.Find("GameSettingsGO"));
			Utils.ObjectInstance.Remove(settingsPrefab);
			Utils.createSingleton("GameSettingsGO", settingsPrefab);
			RemoveSaveCloudGame();
		}

		private void DeleteStar(){
			// Mission keys run from m1 to m29.
			for(int i = 1; i < 30; i++){
				PlayerPrefs.DeleteKey("m" + i + "_name");
				PlayerPrefs.DeleteKey("m" + i + "_state");
			}
			PlayerPrefs.DeleteKey("missions_count");
			Destroy(GameObject.Find("GameSettingsGO"));
			Utils.ObjectInstance.Remove(settingsPrefab);
			Utils.createSingleton("GameSettingsGO", settingsPrefab);
			RemoveSaveCloudGame();
		}
		
		private void GiveMoney(){
			GameSettings.Instance.AddMoney(20000000);
		}

		private void GiveStars(){
			for(int i = 1; i < 30; i++){
				// Marks mission1 through mission29 as three-star.
				GameSettings.Instance.SetMissionState("mission" + i,MissionState.ThreeStar);
			}
		}

		private void RemoveSaveCloudGame(){
			// Writes a snapshot named MainSave over the cloud save, with an empty string as data
			// and a 1x1 texture; the texture is destroyed right after the call.
			Texture2D texture = new Texture2D(1,1);
			GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
			GooglePlaySavedGamesManager.instance.CreateNewSnapshot("MainSave", "GameSaveData", texture, string.Empty, 0);
			Destroy(texture);
		}
		
		private void ActionGameSaveResult(GP_SpanshotLoadResult result) {
			// Unsubscribes itself, so each RemoveSaveCloudGame call logs one result.
			GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
			if(result.isSuccess) {
				Debug.Log("Cloud Data Removed!");
			} else {
				Debug.Log("Cloud Data Remove Failed!");
			}
		}
		
		void serviceNotReadyHandler (string error)  {
			Debug.Log("Service is not ready " + error);
		}
		
		void serviceReadyHandler ()  {
			Debug.Log("Service is ready");
		}

		/// <summary>
		/// Closing the start window quits the application.
		/// </summary>
		public override void CloseWndHandler() {
			Application.Quit();
		}
		#endregion

		#region Private members

		private int touchC;
		
		private string m_LoadingText;

		private IEnumerator m_LoadingAnim;
		
		/// <summary>
		/// Local x shift added to LeftObj on wide screens.
		/// </summary>
		private float m_LeftObjOffset = 70.0f;
		#endregion
	}
} // ~~~ namespace me.load.unity.cosmo {
#endregion
