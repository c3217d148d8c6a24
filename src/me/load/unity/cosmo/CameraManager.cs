using UnityEngine;

namespace me.load.unity.cosmo {
	public class CameraManager : BaseCameraManager {
		public static CameraManager Instance;

		private void Awake() {
			Instance = this;
		}

		/// <summary>
		/// Puts the main camera over the point, keeping its height.
		/// </summary>
		public void MoveCamera(Vector3 point) {
			Transform cam = Camera.main.transform;
			cam.position = new Vector3(point.x, cam.position.y, point.z);
		}
	}
}
