/*
 * The kinds of goal a MissionObjective can have, chosen by its missionObjectiveType field.
 */
namespace me.load.unity.cosmo {
	public enum MissionObjectiveTypes {
		SaveAllUnits,
		SaveAtLeastOneUnit,
		KillAll,
		KillUnit,
		Survive,
		CaptureFlag,
		CaptureCube,
		ReachPoint,
		Caravan,
		DontLetReachPoint,
		DestroyBuilding,
		SaveAtLeastOneBuilding,
		SaveAllBuildings
	}
}
