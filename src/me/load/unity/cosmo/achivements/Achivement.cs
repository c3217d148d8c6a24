using UnityEngine;
using System.Collections.Generic;

namespace me.load.unity.cosmo.achivements {
	/// <summary>
	/// A positive value unlocks an achievement the first time; unlocks are kept in PlayerPrefs and
	/// queued on achivStack, then shown one at a time.
	/// </summary>
	public class Achivement : MonoBehaviour {

		#region Public fields

		public static Achivement Instance;

		public Stack<string> achivStack = new Stack<string>();

		public float ShowTime = 2f;

		public int teleport { get { return Get("teleport"); } set { Set("teleport", value); } }
		public int player { get { return Get("player"); } set { Set("player", value); } }
		public int completeMissions { get { return Get("completeMissions"); } set { Set("completeMissions", value); } }
		public int caravan { get { return Get("caravan"); } set { Set("caravan", value); } }
		public int save { get { return Get("save"); } set { Set("save", value); } }
		public int completeMissionsWithoutLost { get { return Get("completeMissionsWithoutLost"); } set { Set("completeMissionsWithoutLost", value); } }

		#endregion

		#region Private members

		private float m_NextShowTime;

		private void Awake() {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Once the queue is empty, the result screen left to the achievements is shown.
		/// </summary>
		private void Update() {
			if(Time.time < m_NextShowTime) return;
			if(achivStack.Count > 0) {
				Debug.Log("Achivement unlocked: " + achivStack.Pop());
				m_NextShowTime = Time.time + ShowTime;
			} else if(Mission.Instance != null && Mission.Instance.achiveScreen) {
				Mission.Instance.achiveScreen = false;
				Mission.Instance.ShowResultScreen();
			}
		}

		private int Get(string name) {
			return PlayerPrefs.GetInt("achiv_" + name);
		}

		private void Set(string name, int value) {
			if(value <= 0 || Get(name) > 0) return;
			PlayerPrefs.SetInt("achiv_" + name, value);
			achivStack.Push(name);
		}
		#endregion
	}
}
