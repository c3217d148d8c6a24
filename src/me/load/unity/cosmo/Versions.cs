/*
 * Holds a test-build flag and a market link, and survives scene loads as Versions.Instance.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
	public class Versions : MonoBehaviour {
		public static Versions Instance;

		public bool TestVesrion;
		public string appMarketURL;

		private void Awake() {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
