using UnityEngine;
using System.Collections.Generic;

namespace me.load.unity.cosmo {
	public class BaseUnit : MonoBehaviour {

		#region Public fields

		/// <summary>
		/// Where a PathGenerator flies to.
		/// </summary>
		public static Vector3 targetPos;

		public Faction factionId;
		public UnitMoveType MoveType;
		/// <summary>
		/// Set while the unit carries a capture flag.
		/// </summary>
		public GameObject CaptureFlag;
		public int Health = 10;
		public int Ammo = 5;

		/// <summary>
		/// Kept by MapManager.MoveObject.
		/// </summary>
		public Point MapPosition;

		public bool IsDead {
			get { return Health <= 0; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Puts the unit on the map at the cell of its position.
		/// </summary>
		protected void Start() {
			MapManager.Instance.MoveObject(this, MapManager.Instance.GetCellIndexByPosition(transform.position));
		}

		public void ShowPopUpText(string text, Color color) {
			Debug.Log(string.Format("{0}: {1}", name, text));
		}

		/// <summary>
		/// The health bar is drawn by the engine; nothing here follows the unit.
		/// </summary>
		public void UpdateHealthBarPos() {
		}

		public static bool IsAllUnitsAlive(List<Unit> units) {
			return units.TrueForAll(unit => !unit.IsDead);
		}

		public static bool IsAnyUnitsAlive(List<Unit> units) {
			return units.Exists(unit => !unit.IsDead);
		}

		public static bool IsAnyTransportAlive(List<Unit> units) {
			return units.Exists(unit => unit.unitType == UnitClassType.Transport && !unit.IsDead);
		}
		#endregion
	}
}
