using UnityEngine;

namespace me.load.unity.cosmo {
	public class BaseWindow : MonoBehaviour {
		protected virtual void Start() {
		}

		/// <summary>
		/// Closing destroys the window.
		/// </summary>
		public virtual void CloseWndHandler() {
			Destroy(gameObject);
		}
	}
}
