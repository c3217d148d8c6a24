using UnityEngine;

namespace me.load.unity.cosmo {
	public class InputManager : MonoBehaviour {
		public static InputManager Instance;

		public bool EnableMovingInput = true;
		public Camera camera_;

		public BaseUnit SelectedUnit { get; private set; }

		private void Awake() {
			Instance = this;
		}

		public void SelectUnit(BaseUnit unit, bool select) {
			SelectedUnit = (select ? unit : null);
		}

		public void UnSelectUnit(BaseUnit unit) {
			if(SelectedUnit == unit) {
				SelectedUnit = null;
			}
		}

		/// <summary>
		/// Nothing in this part of the game keeps moves to undo.
		/// </summary>
		public void BreakUndo() {
		}
	}
}
