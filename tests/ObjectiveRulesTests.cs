/*
 * Queries IsMissionObjectiveSucceeded and IsMissionObjectiveFailed directly, with no turns played.
 * Each test starts mission1, builds objectives by hand, then changes health, ammo, positions,
 * RoundId and roundsLimit and asks again. Round limits work differently per objective type: a
 * survival or caravan objective needs RoundId above the limit, while a kill, point or building
 * objective fails when RoundId equals it. Faction 0 holds the user units Scout and Ranger, and
 * faction 1 holds the computer units Enemy and Transport.
 */
using System.Collections.Generic;
using UnityEngine;
using me.load.unity.cosmo;
using Xunit;

/// <summary>The success and failure rules of each objective type, on mission1's sides.</summary>
public class ObjectiveRulesTests {
	/// <summary>
	/// With no units given, units is left null rather than empty, which point objectives treat as
	/// no restriction on which unit counts.
	/// </summary>
	static MissionObjective Objective(MissionObjectiveTypes type, params Unit[] units) {
		return new MissionObjective { missionObjectiveType = type, units = units.Length > 0 ? new List<Unit>(units) : null };
	}

	/// <summary>
	/// This moves the unit on the map directly, so the next query sees the new cell without any
	/// movement or time passing.
	/// </summary>
	static void Place(string unit, int x, int y) {
		MapManager.Instance.MoveObject(Game.UnitNamed(unit), new Point(x, y));
	}

	[Fact]
	public void SurvivalObjectivesNeedTheRoundLimitPassedOrHarmlessEnemies() {
		Mission mission = Game.Started();
		MissionObjective all = Objective(MissionObjectiveTypes.SaveAllUnits);
		MissionObjective one = Objective(MissionObjectiveTypes.SaveAtLeastOneUnit);
		MissionObjective survive = Objective(MissionObjectiveTypes.Survive);
		// With roundsLimit 10, a RoundId of 10 is not enough, and 11 passes the limit for both
		// SaveAllUnits and Survive.
		mission.roundsLimit = 10;
		SceneManager.Instance.RoundId = 10;
		Assert.False(mission.IsMissionObjectiveSucceeded(all));
		SceneManager.Instance.RoundId = 11;
		Assert.True(mission.IsMissionObjectiveSucceeded(all) && mission.IsMissionObjectiveSucceeded(survive));

		// A roundsLimit of 0 ignores rounds. SaveAtLeastOneUnit then succeeds only once both
		// computer units have no ammo, while Survive does not.
		mission.roundsLimit = 0;
		Assert.False(mission.IsMissionObjectiveSucceeded(one));
		Game.UnitNamed("Enemy").Ammo = 0;
		Game.UnitNamed("Transport").Ammo = 0;
		Assert.True(mission.IsMissionObjectiveSucceeded(one));
		Assert.False(mission.IsMissionObjectiveSucceeded(survive));
		// With Scout dead, SaveAllUnits fails, but SaveAtLeastOneUnit still succeeds on the
		// Ranger.
		Game.UnitNamed("Scout").Health = 0;
		Assert.True(mission.IsMissionObjectiveFailed(all));
		Assert.False(mission.IsMissionObjectiveSucceeded(all));
		Assert.False(mission.IsMissionObjectiveFailed(one));
		Assert.True(mission.IsMissionObjectiveSucceeded(one));
	}

	[Fact]
	public void LosingEveryUnitOrAMustSurviveUnitFailsAnyObjective() {
		Mission mission = Game.Started();
		MissionObjective kill = Objective(MissionObjectiveTypes.KillUnit, Game.UnitNamed("Enemy"));
		Assert.False(mission.IsMissionObjectiveFailed(kill));
		// A dead unit in faction 0's MustSurviveUnits fails even an unrelated kill objective, and
		// clearing the list undoes that while Scout lives.
		SceneManager.Instance.factions[0].MustSurviveUnits.Add(Game.UnitNamed("Ranger"));
		Game.UnitNamed("Ranger").Health = 0;
		Assert.True(mission.IsMissionObjectiveFailed(kill));
		SceneManager.Instance.factions[0].MustSurviveUnits.Clear();
		Assert.False(mission.IsMissionObjectiveFailed(kill));
		Game.UnitNamed("Scout").Health = 0;
		Game.UnitNamed("Enemy").Health = 0;
		// Once every user unit is dead the objective fails, even though its target is dead too,
		// and it does not also count as succeeded.
		Assert.True(mission.IsMissionObjectiveFailed(kill));
		Assert.False(mission.IsMissionObjectiveSucceeded(kill));
	}

	[Fact]
	public void KillObjectivesWaitForRespawnsAndFailAtTheRoundLimitOrWithoutAmmo() {
		Mission mission = Game.Started();
		Unit enemy = Game.UnitNamed("Enemy"), transport = Game.UnitNamed("Transport");
		MissionObjective all = Objective(MissionObjectiveTypes.KillAll), one = Objective(MissionObjectiveTypes.KillUnit, transport);
		transport.Health = 0;
		Assert.True(mission.IsMissionObjectiveSucceeded(one));
		Assert.False(mission.IsMissionObjectiveSucceeded(all));
		enemy.Health = 0;
		// A respawn point starting from round 2 keeps KillAll unfinished, and at RoundId 3 it
		// succeeds.
		RespawnPoint spawn = new GameObject("Spawn").AddComponent<RespawnPoint>();
		spawn.startingFrom = 2;
		SceneManager.Instance.RespawnPoints = new[] { spawn };
		Assert.False(mission.IsMissionObjectiveSucceeded(all));
		SceneManager.Instance.RoundId = 3;
		Assert.True(mission.IsMissionObjectiveSucceeded(all));

		enemy.Health = 10;
		// With Enemy alive, a limit of 3 at RoundId 3 fails KillAll, unlike the survival rule, and
		// so does the user side running out of ammo with no limit.
		mission.roundsLimit = 3;
		Assert.True(mission.IsMissionObjectiveFailed(all));
		mission.roundsLimit = 0;
		Assert.False(mission.IsMissionObjectiveFailed(all));
		Game.UnitNamed("Scout").Ammo = 0;
		Game.UnitNamed("Ranger").Ammo = 0;
		Assert.True(mission.IsMissionObjectiveFailed(all));
		mission.roundsLimit = 3;
		transport.Health = 10;
		Assert.True(mission.IsMissionObjectiveFailed(one));
	}

	[Fact]
	public void PointObjectivesNeedAUnitOnThePointActiveMarkersAndForCapturesAFlag() {
		Mission mission = Game.Started();
		MissionObjective reach = mission.missionObjectives[0];
		// With units null, any user unit on the point at (5,3) succeeds.
		Place("Ranger", 5, 3);
		Assert.True(mission.IsMissionObjectiveSucceeded(reach));
		reach.units = new List<Unit> { Game.UnitNamed("Scout") };
		Assert.False(mission.IsMissionObjectiveSucceeded(reach));
		reach.units = null;
		// A hidden marker blocks success even with the Ranger on the point.
		reach.effectMarkers[0].SetActive(false);
		Assert.False(mission.IsMissionObjectiveSucceeded(reach));

		// CaptureCube shares the reach objective's points and markers, and it needs the unit on
		// the point to carry a flag and the marker to be active.
		MissionObjective flag = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.CaptureCube, points = reach.points, effectMarkers = reach.effectMarkers };
		Game.UnitNamed("Ranger").CaptureFlag = new GameObject("Flag");
		Assert.False(mission.IsMissionObjectiveSucceeded(flag));
		reach.effectMarkers[0].SetActive(true);
		Assert.True(mission.IsMissionObjectiveSucceeded(flag));
		Game.UnitNamed("Ranger").CaptureFlag = null;
		Assert.False(mission.IsMissionObjectiveSucceeded(flag));

		Assert.False(mission.IsMissionObjectiveFailed(reach));
		mission.roundsLimit = 2;
		// At the limit, reach fails only once no unit is on the point; the Ranger standing at
		// (5,3) holds it off.
		SceneManager.Instance.RoundId = 2;
		Assert.False(mission.IsMissionObjectiveFailed(reach));
		Place("Ranger", 1, 0);
		Assert.True(mission.IsMissionObjectiveFailed(reach));
		Assert.False(mission.IsMissionObjectiveSucceeded(flag));
	}

	[Fact]
	public void CaravanObjectivesFailWhenAComputerTransportReachesThePoint() {
		Mission mission = Game.Started();
		GameObject[] points = mission.missionObjectives[0].points;
		Unit enemy = Game.UnitNamed("Enemy"), transport = Game.UnitNamed("Transport");
		// Both objectives use mission1's reach point. Caravan has no units, and guard watches only
		// Enemy.
		MissionObjective caravan = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.Caravan, points = points };
		MissionObjective guard = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.DontLetReachPoint, points = points, units = new List<Unit> { enemy } };
		Assert.False(mission.IsMissionObjectiveSucceeded(caravan) || mission.IsMissionObjectiveSucceeded(guard));
		// Enemy standing on the point does not lose the caravan, but Transport arriving fails
		// guard and sets LostCaravanOn.
		Place("Enemy", 5, 3);
		Assert.False(mission.IsMissionObjectiveFailed(caravan));
		Assert.False(mission.LostCaravanOn);
		Place("Transport", 5, 3);
		Assert.True(mission.IsMissionObjectiveFailed(guard));
		Assert.True(mission.LostCaravanOn);

		transport.Health = 0;
		enemy.Health = 0;
		// With both computer units dead, both objectives succeed.
		Assert.True(mission.IsMissionObjectiveSucceeded(caravan) && mission.IsMissionObjectiveSucceeded(guard));
		// With guard.units null and Transport alive, neither succeeds until RoundId 3 passes the
		// limit of 2.
		guard.units = null;
		transport.Health = 10;
		Assert.False(mission.IsMissionObjectiveSucceeded(guard) || mission.IsMissionObjectiveSucceeded(caravan));
		mission.roundsLimit = 2;
		SceneManager.Instance.RoundId = 3;
		Assert.True(mission.IsMissionObjectiveSucceeded(guard) && mission.IsMissionObjectiveSucceeded(caravan));
	}

	[Fact]
	public void BuildingObjectivesCountTheirBuildings() {
		Mission mission = Game.Started();
		Building house = new GameObject("House").AddComponent<Building>(), tower = new GameObject("Tower").AddComponent<Building>();
		List<BaseBuilding> both = new List<BaseBuilding> { house, tower };
		MissionObjective destroy = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.DestroyBuilding, buildings = both };
		MissionObjective all = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.SaveAllBuildings, buildings = both };
		MissionObjective one = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.SaveAtLeastOneBuilding, buildings = both };
		// SaveAllBuildings succeeds only once both computer units have no ammo left to threaten
		// the buildings.
		Assert.False(mission.IsMissionObjectiveSucceeded(all));
		Game.UnitNamed("Enemy").Ammo = 0;
		Game.UnitNamed("Transport").Ammo = 0;
		Assert.True(mission.IsMissionObjectiveSucceeded(all));

		// With the house destroyed, SaveAllBuildings fails while SaveAtLeastOneBuilding still
		// succeeds on the tower.
		house.Health = 0;
		Assert.True(mission.IsMissionObjectiveFailed(all));
		Assert.False(mission.IsMissionObjectiveFailed(one));
		Assert.True(mission.IsMissionObjectiveSucceeded(one));
		Assert.False(mission.IsMissionObjectiveSucceeded(destroy));
		mission.roundsLimit = 4;
		SceneManager.Instance.RoundId = 4;
		// At limit 4 with RoundId 4, DestroyBuilding fails while the tower stands. Destroying the
		// tower then makes it succeed and no longer fail, even at the limit, while
		// SaveAtLeastOneBuilding fails.
		Assert.True(mission.IsMissionObjectiveFailed(destroy));
		tower.Health = 0;
		Assert.True(mission.IsMissionObjectiveSucceeded(destroy));
		Assert.False(mission.IsMissionObjectiveFailed(destroy));
		Assert.True(mission.IsMissionObjectiveFailed(one));
	}
}
