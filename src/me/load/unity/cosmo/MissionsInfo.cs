using UnityEngine;
using System;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The missions and their rewards; the current mission is the loaded level.
	/// </summary>
	public static class MissionsInfo {
		public static MissionInfo[] missionsInfo = {
			new MissionInfo("mission1", "Mission1Name", "Mission1Description", 2, new int[] {0, 1}, 0)
		};

		/// <summary>
		/// Row Id - 1; columns by MissionDifficulty.
		/// </summary>
		public static MissionRewardData[] MissionReward = {
			new MissionRewardData(new int[] {300, 450, 600}, 200, 100, 150, 25)
		};

		/// <summary>
		/// -1 before a win.
		/// </summary>
		public static int LastWinMissionIndex = -1;

		public static MissionInfo CurMission {
			get { return Array.Find(missionsInfo, info => info.sceneName == Application.loadedLevelName); }
		}

		public static int CurMissionIndex {
			get { return Array.FindIndex(missionsInfo, info => info.sceneName == Application.loadedLevelName); }
		}

		/// <summary>
		/// Set by the difficulty buttons.
		/// </summary>
		public static MissionDifficulty CurMissionDifficulty {
			get { return (MissionDifficulty)UIButtonClick.difficultyLevel; }
		}

		public static void RestoreMission(string sceneName, MissionDifficulty difficulty) {
			UIButtonClick.difficultyLevel = (int)difficulty;
			Application.LoadLevel(sceneName);
		}

		/// <summary>
		/// One star for Easy, two for Middle, three for Hard.
		/// </summary>
		public static MissionState GetCurMissionWinState() {
			return (MissionState)((int)CurMissionDifficulty + 1);
		}
	}
}
