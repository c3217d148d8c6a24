namespace me.load.unity.cosmo {
	/// <summary>
	/// Pressing one button of a type uses up every button of that type.
	/// </summary>
	public class ActiveButton : BaseActiveTile {
		public enum ActiveTileType {
			Door,
			Bridge
		}

		public ActiveTileType tileType;

		public override void DoAction(BaseUnit unit) {
			Mission.Instance.DeleteSameTypeActiveButtons(tileType);
		}
	}
}
