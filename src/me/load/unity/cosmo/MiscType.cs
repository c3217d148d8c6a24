/*
 * What occupies a map cell, as MapManager.SetMiscBusy records per cell.
 */
namespace me.load.unity.cosmo {
	public enum MiscType {
		Teleport
	}
}
