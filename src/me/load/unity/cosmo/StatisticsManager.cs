/*
 * Gathers per-mission statistics for two factions, plus the player's turn count and total play
 * time, all in static state. MissionStart either zeroes everything or reloads it from the saved
 * game. StartTurn and EndTurn add turn time to a faction, and the event methods add damage,
 * healing, ammo and kills. MissionEnd closes any open turn and logs the totals. Both levels
 * serialize to '|'-separated text, which RestoreSaved reads back in the same field order.
 */
using UnityEngine;
using me.load.unity;

namespace me.load.unity.cosmo {
	/// <summary>
	/// Used for statistics counting
	/// </summary>
	public static class StatisticsManager {
	

	
		/// <summary>
		/// Counters for one faction; FactionData holds one per faction, indexed by the Faction
		/// value cast to int.
		/// </summary>
		public class FactionStatistics {
			
			#region Class FactionStatistics methods
			
			public float TimeElapsed = 0;
			public int DamageGivenUnits = 0;
			public int DamageGivenBuildings = 0;
			public int DamageReceivedUnits = 0;
			public int DamageReceivedBuildings = 0;
			public int HealthHealed = 0;
			public int AmmoRestored = 0;
			public int AmmoShot = 0;
			public int UnitsKilled = 0;
			public int UnitsLost = 0;
			public int BuildingsKilled = 0;
			public int BuildingsLost = 0;
			
			public int DamageGivenTotal {
				get { return DamageGivenUnits + DamageGivenBuildings; }
			}
			
			public int DamageReceivedTotal {
				get { return DamageReceivedUnits + DamageReceivedBuildings; }
			}

			public void ResetData() {
				TimeElapsed = 0;
				DamageGivenUnits = 0;
				DamageGivenBuildings = 0;
				DamageReceivedUnits = 0;
				DamageReceivedBuildings = 0;
				HealthHealed = 0;
				AmmoRestored = 0;
				AmmoShot = 0;
				UnitsKilled = 0;
				UnitsLost = 0;
				BuildingsKilled = 0;
				BuildingsLost = 0;
			}

			public override string ToString () {
				return string.Format ("TimeElapsed={0}; " +
					"DamageGiven (Units={1}; Buildings={2}; Total={3}); " +
					"DamageReceived (Units={4}; Buildings={5}; Total={6}); " +
					"HealthHealed={7}; AmmoRestored={8}; AmmoShot={9}; " +
					"UnitsKilled={10}; UnitsLost={11}; BuildingsKilled={12}; BuildingsLost={13}",
					TimeElapsed, DamageGivenUnits, DamageGivenBuildings, DamageGivenTotal,
					DamageReceivedUnits, DamageReceivedBuildings, DamageReceivedTotal,
					HealthHealed, AmmoRestored, AmmoShot,UnitsKilled, UnitsLost, BuildingsKilled, BuildingsLost);
			}

			private static char s_separator = '|';

			public string CodeToString() {
				// Writes the 12 counters in declaration order, with the time to at most three
				// decimals: 12.34567 becomes "12.346", giving "12.346|40|0|...". The derived
				// totals are not stored.
				return string.Format ("{0:0.###}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}{16}{17}{18}{19}{20}{21}{22}",
					TimeElapsed, s_separator, DamageGivenUnits, s_separator, DamageGivenBuildings, s_separator,
					DamageReceivedUnits, s_separator, DamageReceivedBuildings, s_separator,
					HealthHealed, s_separator, AmmoRestored, s_separator, AmmoShot, s_separator,
					UnitsKilled, s_separator, UnitsLost, s_separator, BuildingsKilled, s_separator, BuildingsLost);
			}
			
			public void RestoreSaved(string pData) {
				// Expects the CodeToString layout: 12 fields, the float first, then the 11 ints in
				// the same order.
				string[] data = pData.Split(s_separator);
				TimeElapsed = float.Parse(data[0]);
				DamageGivenUnits = int.Parse(data[1]);
				DamageGivenBuildings = int.Parse(data[2]);
				DamageReceivedUnits = int.Parse(data[3]);
				DamageReceivedBuildings = int.Parse(data[4]);
				HealthHealed = int.Parse(data[5]);
				AmmoRestored = int.Parse(data[6]);
				AmmoShot = int.Parse(data[7]);
				UnitsKilled = int.Parse(data[8]);
				UnitsLost = int.Parse(data[9]);
				BuildingsKilled = int.Parse(data[10]);
				BuildingsLost = int.Parse(data[11]);
			}
			#endregion
		}
		
		#region Public fields

		public static int UserTurnsMade;
		
		/// <summary>
		/// Two entries, so only Faction values 0 and 1 work as indices.
		/// </summary>
		public static FactionStatistics[] FactionData = new FactionStatistics[2];

		#endregion

		#region Public methods
		
		public static float TotalTime {
			// Time from earlier sessions plus time since MissionStart: 120 saved, started at 10
			// and now 70 gives 180.
			get { return _previousSessionTime + Time.time - _timeMissionStarted; }
		}
		
		public static string CodeToString() {
			// Saved as "turns|seconds", the form RestoreSaved splits.
			return string.Format("{0}{1}{2}", UserTurnsMade, s_separator, TotalTime);
		}
							

		#endregion

		#region ================== Private members, constructor

		private static char s_separator = '|';

		/// <summary>
		/// Fills both slots, so FactionData entries are never null.
		/// </summary>
		static StatisticsManager() {
			for (int i = 0; i < FactionData.Length; ++i) {
				FactionData[i] = new FactionStatistics();
			}
		}

		
		private static float _previousSessionTime = 0;
		private static float _timeMissionStarted = 0;
		
		private static Faction _turnOwner;
		/// <summary>
		/// Zero means no turn is open; EndTurn sets it back to zero and MissionEnd checks it.
		/// </summary>
		private static float _timeTurnStarted = 0;

		private static void ResetData() {
			UserTurnsMade = 0;
			foreach(FactionStatistics faction in FactionData) {
				faction.ResetData();
			}
			_timeMissionStarted = 0;
			_previousSessionTime = 0;
		}
		
		private static void RestoreSaved() {
			// SavedStatistics holds "turns|seconds"; the mission clock is zeroed here and then set
			// by MissionStart after this returns.
			string[] pLines = GameSettings.Instance.SavedStatistics.Split(s_separator);
			UserTurnsMade = int.Parse(pLines[0]);
			_previousSessionTime = float.Parse(pLines[1]);
			_timeMissionStarted = 0;
			int i = -1;
			foreach(FactionStatistics faction in FactionData) {
				// SavedStatisticsFactions needs one string per FactionData entry, in the same
				// order.
				faction.RestoreSaved(GameSettings.Instance.SavedStatisticsFactions[++i]);
			}
		}
		#endregion

		#region Interact methods

		public static void MissionStart() {
			// Saved values are reused only when a saved state exists and belongs to the current
			// scene; every other case starts from zero.
			if(!GameSettings.Instance.IsSavedGameState || GameSettings.Instance.SavedMissionName != MissionsInfo.CurMission.sceneName) {
				ResetData();
			} else {
				RestoreSaved();
			}
			_timeMissionStarted = Time.time;
		}

		public static void StartTurn(Faction faction) {
			_turnOwner = faction;
			_timeTurnStarted = Time.time;
		}

		public static void EndTurn(Faction faction) {
			float turnEndTime = Time.time;
			// The turn time goes to the faction passed here, not to the one given to StartTurn.
			FactionData[(int)faction].TimeElapsed += turnEndTime - _timeTurnStarted;
			// Only Cyan turns count as user turns.
			if(faction == Faction.Cyan) {
				UserTurnsMade++;
			}
			_timeTurnStarted = 0;
		}

		public static void MissionEnd() {
			// Closes a turn still open at mission end and credits its time to the faction from the
			// last StartTurn.
			if(_timeTurnStarted > float.Epsilon) {
				EndTurn(_turnOwner);
			}
			Log.message("StatisticsManager.MissionEnd Statistics: TotalTime={0}; UserTurnsMade={1}", TotalTime, UserTurnsMade);
			int i = -1;
			foreach(FactionStatistics faction in FactionData) {
				// Faction names come from casting the indices 0 and 1 back to Faction.
				Log.message("Statistics faction '{0}': {1}", (Faction)(++i), faction);
			}
		}
		#endregion

		#region Interact methods

		public static void DamageGiven(BaseUnit attacker, BaseUnit target, int amount) {
			// Unit damage counts as given for the attacker's faction and as received for the
			// target's; the building overload does the same with the building counters.
			FactionData[(int)attacker.factionId].DamageGivenUnits += amount;
			FactionData[(int)target.factionId].DamageReceivedUnits += amount;
		}

		public static void DamageGiven(BaseUnit attacker, Building target, int amount) {
			FactionData[(int)attacker.factionId].DamageGivenBuildings += amount;
			FactionData[(int)target.factionId].DamageReceivedBuildings += amount;
		}

		public static void HealthHealed(BaseUnit healer, BaseUnit target, int amount) {
			// Only the healer's faction is credited and the target is not used; AmmoRestored works
			// the same way.
			FactionData[(int)healer.factionId].HealthHealed += amount;
		}

		public static void AmmoShot(BaseUnit shooter, int amount) {
			FactionData[(int)shooter.factionId].AmmoShot += amount;
		}

		public static void AmmoRestored(BaseUnit restorer, BaseUnit target, int amount) {
			FactionData[(int)restorer.factionId].AmmoRestored += amount;
		}

		public static void UnitKilled(Unit attacker, Unit target) {
			FactionData[(int)attacker.factionId].UnitsKilled++;
			FactionData[(int)target.factionId].UnitsLost++;
		}

		public static void BuildingKilled(Unit attacker, Building target) {
			FactionData[(int)attacker.factionId].BuildingsKilled++;
			FactionData[(int)target.factionId].BuildingsLost++;
		}

		public static void BuildingLost(Faction faction) {
			// Records a loss without crediting any killer, unlike BuildingKilled and UnitKilled.
			FactionData[(int)faction].BuildingsLost++;
		}

		public static void UnitLost(Faction faction) {
			FactionData[(int)faction].UnitsLost++;
		}
		#endregion
	}
}
