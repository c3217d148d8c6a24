/*
 * Exposes itself as Instance and holds the GUI camera reference.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
	public class UIMenuButtons : MonoBehaviour {
		public static UIMenuButtons Instance;

		public Camera GUICamera;

		private void Awake() {
			Instance = this;
		}
	}
}
