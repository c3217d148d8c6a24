/*
 * Progress of one MissionObjective, kept in its status field.
 */
namespace me.load.unity.cosmo {
	public enum MissionObjectiveStatus {
		InProgress,
		Succeeded,
		Failed
	}
}
