/*
 * Keeps the window prefabs and opens each one by cloning it, optionally under a parent, then
 * returns the clone's BaseWindow; the manager itself lives across scene loads.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// Opens the game's windows from their prefabs.
	/// </summary>
	public class WindowsManager : MonoBehaviour {
		public static WindowsManager Instance;

		public GameObject SettingsWindowPrefab;
		public GameObject ToolTipWindowPrefab;
		public GameObject ResultScreenPrefab;

		private void Awake() {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public BaseWindow ShowSettingsWindow(GameObject parent) {
			return ShowWindow(SettingsWindowPrefab, parent);
		}

		public BaseWindow ShowToolTipWindow(GameObject parent) {
			return ShowWindow(ToolTipWindowPrefab, parent);
		}

		public BaseWindow ShowResultScreenWindow() {
			return ShowWindow(ResultScreenPrefab, null);
		}

		/// <summary>
		/// Without a parent, the clone stays at the scene root; GetComponent gives null when the
		/// clone's root holds no BaseWindow or subclass of it.
		/// </summary>
		private BaseWindow ShowWindow(GameObject prefab, GameObject parent) {
			GameObject window = (GameObject)Instantiate(prefab);
			if(parent != null) {
				window.transform.parent = parent.transform;
			}
			return window.GetComponent<BaseWindow>();
		}
	}
}
