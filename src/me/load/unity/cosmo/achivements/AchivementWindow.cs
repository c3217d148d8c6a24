using UnityEngine;

namespace me.load.unity.cosmo.achivements {
	public class AchivementWindow : MonoBehaviour {
		public static AchivementWindow Instance;

		/// <summary>
		/// Root object of the achievements screen.
		/// </summary>
		public GameObject parent;

		private void Awake() {
			Instance = this;
		}
	}
}
