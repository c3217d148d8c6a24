using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// A tile that acts when a unit leaves or reaches its cell; Mission keeps the list.
	/// </summary>
	public class BaseActiveTile : MonoBehaviour {
		public Point MapPosition;

		public bool isObjectInCell {
			get { return MapManager.Instance.GetObjectByCellIndex(MapPosition) != null; }
		}

		public virtual void Start() {
			MapPosition = MapManager.Instance.GetCellIndexByPosition(transform.position);
			Mission.Instance.AddActiveTile(this);
		}

		public virtual void DoAction(BaseUnit unit) {
		}
	}
}
