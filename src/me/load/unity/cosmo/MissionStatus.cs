/*
 * Outcome of the whole mission; ResultScreen treats only MissionSucceded as a win.
 */
namespace me.load.unity.cosmo {
	public enum MissionStatus {
		MissionInProgress,
		MissionFailed,
		MissionSucceded
	}
}
