using UnityEngine;
using System;
using System.Collections.Generic;

namespace me.load.unity.cosmo {
	/// <summary>
	/// A grid of square cells on x and z: cell (X, Y) is centred on (X * CellSize, 0, Y * CellSize).
	/// </summary>
	public class MapManager : MonoBehaviour {
		public static MapManager Instance;

		public float CellSize = 1f;
		public float FlyHeight = 1f;

		private Dictionary<Point, BaseUnit> m_Units = new Dictionary<Point, BaseUnit>();
		private Dictionary<Point, MiscType> m_Misc = new Dictionary<Point, MiscType>();

		private void Awake() {
			Instance = this;
		}

		public Point GetCellIndexByPosition(Vector3 position) {
			return new Point((int)Math.Round(position.x / CellSize), (int)Math.Round(position.z / CellSize));
		}

		public Vector3 GetPositionByCellIndex(Point cell, bool fly) {
			return new Vector3(cell.X * CellSize, fly ? FlyHeight : 0f, cell.Y * CellSize);
		}

		/// <summary>
		/// Moves the unit's record from its old cell to the new one.
		/// </summary>
		public void MoveObject(BaseUnit unit, Point cell) {
			if(GetObjectByCellIndex(unit.MapPosition) == unit) {
				m_Units.Remove(unit.MapPosition);
			}
			m_Units[cell] = unit;
			unit.MapPosition = cell;
		}

		public BaseUnit GetObjectByCellIndex(Point cell) {
			BaseUnit unit;
			return m_Units.TryGetValue(cell, out unit) ? unit : null;
		}

		public void SetMiscBusy(Point cell, MiscType type) {
			m_Misc[cell] = type;
		}
	}
}
