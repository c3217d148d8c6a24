/*
 * How a unit moves; Fly units are placed at MapManager.FlyHeight.
 */
namespace me.load.unity.cosmo {
	public enum UnitMoveType {
		Ground,
		Fly
	}
}
