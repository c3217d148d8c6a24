using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The computer's side, switched on and off by Mission. Its play is not part of these scripts.
	/// </summary>
	public class AIManager : MonoBehaviour {
	}
}
