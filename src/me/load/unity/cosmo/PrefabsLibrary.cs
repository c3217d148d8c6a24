using UnityEngine;

namespace me.load.unity.cosmo {
	public class PrefabsLibrary : MonoBehaviour {
		public static PrefabsLibrary Instance;

		public GameObject AchivePrefab;
		public GameObject Versions;
		/// <summary>
		/// Markers of the user's and the computer's objective points.
		/// </summary>
		public GameObject fxDestination;
		public GameObject fxEnemyDestination;

		private void Awake() {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
