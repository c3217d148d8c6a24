/*
 * A building of one side, with health; it counts as dead at zero or below, and the static helpers
 * test a list for all alive or any alive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace me.load.unity.cosmo {
	public class BaseBuilding : MonoBehaviour {
		public Faction factionId;
		public int Health = 10;

		public bool IsDead {
			get { return Health <= 0; }
		}

		public static bool IsAllBuildingsAlive(List<BaseBuilding> buildings) {
			return buildings.TrueForAll(building => !building.IsDead);
		}

		public static bool IsAnyBuildingsAlive(List<BaseBuilding> buildings) {
			return buildings.Exists(building => !building.IsDead);
		}
	}
}
