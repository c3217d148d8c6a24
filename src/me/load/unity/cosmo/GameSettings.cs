using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The player's progress, kept in PlayerPrefs: mission states as m{i}_name and m{i}_state for
	/// i from 1 to missions_count, the money and the saved state of an unfinished mission.
	/// </summary>
	public class GameSettings : MonoBehaviour {

		#region Public fields

		public static GameSettings Instance;

		public bool StartSceneFirstMissionSelect;

		public bool IsGameToRestore {
			get { return PlayerPrefs.GetInt("missions_count") > 0 || IsSavedGameState; }
		}

		public bool IsSavedGameState {
			get { return PlayerPrefs.HasKey("saved_mission"); }
		}

		public string SavedMissionName {
			get { return PlayerPrefs.GetString("saved_mission"); }
		}

		public int SavedMissionDifficulty {
			get { return PlayerPrefs.GetInt("saved_difficulty"); }
		}

		/// <summary>
		/// StatisticsManager.CodeToString's form.
		/// </summary>
		public string SavedStatistics {
			get { return PlayerPrefs.GetString("saved_statistics"); }
		}

		/// <summary>
		/// One FactionStatistics.CodeToString per side, joined by ';'.
		/// </summary>
		public string[] SavedStatisticsFactions {
			get { return PlayerPrefs.GetString("saved_statistics_factions").Split(';'); }
		}

		#endregion

		#region Public methods

		private void Awake() {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public MissionState GetMissionState(string sceneName) {
			int i = MissionIndex(sceneName);
			return (i > 0 ? (MissionState)PlayerPrefs.GetInt("m" + i + "_state") : MissionState.Locked);
		}

		public void SetMissionState(string sceneName, MissionState state) {
			int i = MissionIndex(sceneName);
			if(i == 0) {
				i = PlayerPrefs.GetInt("missions_count") + 1;
				PlayerPrefs.SetInt("missions_count", i);
				PlayerPrefs.SetString("m" + i + "_name", sceneName);
			}
			PlayerPrefs.SetInt("m" + i + "_state", (int)state);
		}

		public void AddMoney(int amount) {
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + amount);
		}

		public void DeleteCurrentGameState() {
			foreach(string key in new string[] {"saved_mission", "saved_difficulty", "saved_round", "saved_statistics", "saved_statistics_factions"}) {
				PlayerPrefs.DeleteKey(key);
			}
		}

		/// <summary>
		/// Puts the saved round back.
		/// </summary>
		public void RestoreMissionStatus() {
			SceneManager.Instance.RoundId = PlayerPrefs.GetInt("saved_round", 1);
		}

		#endregion

		#region Private members

		/// <summary>
		/// The i of m{i}_name holding the scene, or 0.
		/// </summary>
		private int MissionIndex(string sceneName) {
			for(int i = 1; i <= PlayerPrefs.GetInt("missions_count"); i++) {
				if(PlayerPrefs.GetString("m" + i + "_name") == sceneName) {
					return i;
				}
			}
			return 0;
		}
		#endregion
	}
}
