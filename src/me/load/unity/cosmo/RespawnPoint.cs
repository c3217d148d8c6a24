using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// Brings UnitInstance, inactive until then, into its side in round startingFrom.
	/// </summary>
	public class RespawnPoint : MonoBehaviour {
		public int startingFrom;
		public Unit UnitInstance;

		public void Respawn() {
			UnitInstance.gameObject.SetActive(true);
			SceneManager.Instance.factions[(int)UnitInstance.factionId].Units.Add(UnitInstance);
			Mission.Instance.SetUpStatusCheckHandlers(UnitInstance);
		}
	}
}
