using UnityEngine;

namespace me.load.unity.cosmo {
	public class Unit : BaseUnit {

		#region Public fields

		public UnitClassType unitType;
		public int Damage = 4;

		public delegate bool EndActionHandler(object sender);
		/// <summary>
		/// Raised after a move and after a shot; Mission subscribes its status check.
		/// </summary>
		public EndActionHandler EndMove;
		public EndActionHandler EndShoot;

		#endregion

		#region Public methods

		/// <summary>
		/// Leaves its cell (first pass of its active tile), moves, reaches the new cell (second
		/// pass: a teleporter there sends a user unit on), then raises EndMove.
		/// </summary>
		public void Move(Point cell) {
			Mission.Instance.ActivateTileInCell(MapPosition, this, true);
			MapManager.Instance.MoveObject(this, cell);
			transform.position = MapManager.Instance.GetPositionByCellIndex(cell, MoveType == UnitMoveType.Fly);
			Mission.Instance.ActivateTileInCell(cell, this, false);
			if(EndMove != null) {
				EndMove(this);
			}
		}

		public void Shoot(Unit target) {
			Ammo--;
			target.Health -= Damage;
			StatisticsManager.AmmoShot(this, 1);
			StatisticsManager.DamageGiven(this, target, Damage);
			if(target.IsDead) {
				StatisticsManager.UnitKilled(this, target);
			}
			if(EndShoot != null) {
				EndShoot(this);
			}
		}
		#endregion
	}
}
