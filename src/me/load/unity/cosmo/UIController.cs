/*
 * Clears whichever unit InputManager currently holds selected, and registers itself as Instance.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
	public class UIController : MonoBehaviour {
		public static UIController Instance;

		private void Awake() {
			Instance = this;
		}

		public void UnSelectUnit() {
			InputManager.Instance.UnSelectUnit(InputManager.Instance.SelectedUnit);
		}
	}
}
