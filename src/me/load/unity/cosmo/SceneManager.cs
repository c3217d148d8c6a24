using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The sides of the mission, indexed by Faction, and its rounds.
	/// </summary>
	public class SceneManager : MonoBehaviour {
		public static SceneManager Instance;

		public FactionManager[] factions = { new FactionManager(), new FactionManager() };
		public RespawnPoint[] RespawnPoints = new RespawnPoint[0];
		public int RoundId = 1;

		private Faction m_TurnOwner = Faction.User;

		private void Awake() {
			Instance = this;
		}

		/// <summary>
		/// Ends the side's turn and starts the other's. After the computer's turn a new round
		/// begins and the respawn points due in it bring their units in.
		/// </summary>
		public void EndTurn() {
			StatisticsManager.EndTurn(m_TurnOwner);
			if(m_TurnOwner == Faction.Comp) {
				RoundId++;
				foreach(RespawnPoint respawnPoint in RespawnPoints) {
					if(respawnPoint.startingFrom == RoundId) {
						respawnPoint.Respawn();
					}
				}
			}
			m_TurnOwner = (m_TurnOwner == Faction.User ? Faction.Comp : Faction.User);
			StatisticsManager.StartTurn(m_TurnOwner);
		}
	}
}
