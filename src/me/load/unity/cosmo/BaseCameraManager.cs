/*
 * Holds a static isMoving flag shared by all camera managers.
 */
using UnityEngine;

namespace me.load.unity.cosmo {
	public class BaseCameraManager : MonoBehaviour {
		public static bool isMoving;
	}
}
