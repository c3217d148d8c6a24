using UnityEngine;

namespace me.load.unity.cosmo {
	public class SelectMission : MonoBehaviour {
		public static SelectMission Instance;

		/// <summary>
		/// Root object of the mission-select screen.
		/// </summary>
		public GameObject MainParent;

		private void Awake() {
			Instance = this;
		}
	}
}
