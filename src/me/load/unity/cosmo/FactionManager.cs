/*
 * Holds one side's units, must-survive units and buildings, and counts the living among them; a
 * member stays alive while its Health is above zero, and IsAnybodyGotAmmo skips dead units.
 */
using System;
using System.Collections.Generic;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The units and buildings of one side.
	/// </summary>
	[Serializable]
	public class FactionManager {
		public List<Unit> Units = new List<Unit>();
		public List<Unit> MustSurviveUnits = new List<Unit>();
		public List<BaseBuilding> Buildings = new List<BaseBuilding>();

		public int AliveUnitsCount {
			get { return Units.FindAll(unit => !unit.IsDead).Count; }
		}

		public int AliveBuildingsCount {
			get { return Buildings.FindAll(building => !building.IsDead).Count; }
		}

		public bool IsAnybodyGotAmmo {
			get { return Units.Exists(unit => !unit.IsDead && unit.Ammo > 0); }
		}
	}
}
