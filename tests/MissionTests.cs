/*
 * Exercises the mission lifecycle end to end on mission1: each test gets a mission from
 * Game.Mission1 or Game.Started, edits objectives, units or settings, and then drives it with
 * Engine.Frame, Engine.Run or unit moves and shots. It checks status, objective state, markers,
 * saved state, money and the result screen. The tests share static state such as
 * UIButtonClick.difficultyLevel, PlayerPrefs, StatisticsManager and MissionsInfo, so values a test
 * sets can persist. Order inside a test matters: objectives are replaced before the first frame,
 * and the assertions after a move depend on that frame having run.
 */
using System.Collections.Generic;
using UnityEngine;
using me.load.unity.cosmo;
using me.load.unity.cosmo.achivements;
using Xunit;

public class MissionTests {
	[Fact]
	public void StartFillsObjectivesPlacesMarkersSubscribesAndStartsStatistics() {
		// The mission's objectives are still editable here because no frame has run yet, and the
		// first frame is what the assertions below expect to fill them.
		Mission mission = Game.Mission1();
		GameObject house = new GameObject("House");
		house.AddComponent<Building>();
		GameObject rock = new GameObject("Rock");
		// The spawn point's unit is listed in the flag's unitsRespawn, and start is expected to
		// copy it into flag.units.
		RespawnPoint spawn = new GameObject("Spawn").AddComponent<RespawnPoint>();
		spawn.UnitInstance = Game.UnitNamed("Enemy");
		// buildingsObjects holds a house that has a Building and a plain rock that has none, so
		// only the house reaches flag.buildings, and the rock makes the log report objective index
		// 1 as set incorrectly.
		MissionObjective flag = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.CaptureFlag,
			points = new[] { rock }, unitsRespawn = new[] { spawn }, buildingsObjects = new[] { house, rock } };
		mission.missionObjectives = new[] { mission.missionObjectives[0], flag };
		// A nonzero count shows that starting the statistics resets UserTurnsMade to 0.
		StatisticsManager.UserTurnsMade = 7;

		// One frame runs the start, and its captured output is searched for the building warning
		// and the ad message.
		string log = Game.Output(Engine.Frame);
		Assert.Contains("Mission: mission1 Objective: 1 - building set incorrectly", log);
		Assert.Contains("would cache an ad", log);
		Assert.Equal(new[] { Game.UnitNamed("Enemy") }, flag.units);
		Assert.Single(flag.buildings);
		// The reach objective's marker starts shown, while the capture-flag objective's marker
		// starts hidden.
		Assert.True(mission.missionObjectives[0].effectMarkers[0].activeSelf);
		Assert.False(flag.effectMarkers[0].activeSelf);
		// EndShoot on Transport is non-null only after start, which shows the mission has
		// subscribed to the unit.
		Assert.NotNull(Game.UnitNamed("Transport").EndShoot);
		Assert.Equal(0, StatisticsManager.UserTurnsMade);
	}

	[Fact]
	public void WinningKeepsTheBetterStateAndShowsTheResultAfterTheAchievements() {
		Mission mission = Game.Mission1();
		// Middle difficulty is used so that this win must not overwrite the better ThreeStar state
		// stored after the first frame.
		UIButtonClick.difficultyLevel = (int)MissionDifficulty.Middle;
		Engine.Frame();
		GameSettings.Instance.SetMissionState("mission1", MissionState.ThreeStar);
		// Moving to (5,3) puts Scout on mission1's point and wins, but the achievements come
		// first: achiveScreen is raised and no ResultScreen exists yet.
		Game.UnitNamed("Scout").Move(new Point(5, 3));
		Assert.True(mission.achiveScreen);
		Assert.True(ResultScreen.Instance == null);
		Assert.Equal(MissionState.ThreeStar, GameSettings.Instance.GetMissionState("mission1"));

		// After 2.2 seconds the result screen exists but is inactive, and by 3.3 seconds it shows
		// its text.
		Engine.Run(2.2f);
		Assert.False(ResultScreen.Instance.gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal("Mission complete! Money gained: 650", ResultScreen.Instance.ResultText.text);
		// The shown money is also saved under "money", and LastWinMissionIndex becomes 0, the
		// index that removes the first-win bonus in the reward test.
		Assert.Equal(650, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, MissionsInfo.LastWinMissionIndex);
		Assert.False(mission.GetAIEnable());
	}

	[Fact]
	public void AWinOnHardWithoutLossesUnlocksItsAchievementsAndShowsTheResultAtOnceWhenNoneIsQueued() {
		Mission mission = Game.Mission1();
		// Hard difficulty with achiv_player set to 1 lets this win queue achievements.
		UIButtonClick.difficultyLevel = (int)MissionDifficulty.Hard;
		PlayerPrefs.SetInt("achiv_player", 1);
		// As a Survive objective it is won by killing both computer units, so the move to (1,1),
		// off the point, ends the mission with no user unit lost.
		mission.missionObjectives[0].missionObjectiveType = MissionObjectiveTypes.Survive;
		Engine.Frame();
		Game.UnitNamed("Enemy").Health = 0;
		Game.UnitNamed("Transport").Health = 0;
		Game.UnitNamed("Scout").Move(new Point(1, 1));
		// The three keys are queued in this order, and a Hard win stores ThreeStar.
		Assert.Equal(new[] { "completeMissionsWithoutLost", "save", "completeMissions" }, Achivement.Instance.achivStack);
		Assert.Equal(MissionState.ThreeStar, GameSettings.Instance.GetMissionState("mission1"));

		// On a fresh start this win is expected to queue nothing, so achiveScreen stays false and
		// the ResultScreen appears without the engine running.
		mission = Game.Started();
		PlayerPrefs.SetInt("achiv_player", 1);
		Game.UnitNamed("Scout").Move(new Point(5, 3));
		Assert.False(mission.achiveScreen);
		Assert.True(ResultScreen.Instance != null);

		Game.Started();
		// Even with no Achivement instance at all, the result screen still appears at once.
		Achivement.Instance = null;
		Game.UnitNamed("Scout").Move(new Point(5, 3));
		Assert.True(ResultScreen.Instance != null);
	}

	[Fact]
	public void LosingEveryUnitFailsShowsTheResultAndSwitchesTheAIOff() {
		Mission mission = Game.Started();
		Unit enemy = Game.UnitNamed("Enemy");
		// One shot is enough to kill. Scout's death leaves Ranger, so the mission continues, and
		// Ranger's death loses the last user unit and fails it.
		enemy.Shoot(Game.UnitNamed("Scout"));
		Assert.Equal(MissionStatus.MissionInProgress, mission.Status);
		enemy.Shoot(Game.UnitNamed("Ranger"));
		Assert.Equal(MissionStatus.MissionFailed, mission.Status);
		// A failure switches off both the mission's AI flag and the enemy unit's component.
		Assert.False(mission.GetAIEnable() || enemy.enabled);
		Engine.Run(1.1f);
		Assert.Equal("Mission failed", ResultScreen.Instance.ResultText.text);
		// TurnOnAI restores both of them.
		mission.TurnOnAI();
		Assert.True(mission.GetAIEnable() && enemy.enabled);
	}

	[Fact]
	public void ActiveTilesSwitchTeleportSidesAndActOnceForUserUnits() {
		Mission mission = Game.Mission1();
		// An extra button at (3,0,3), added before the first frame, is still not returned for cell
		// (3,3) later in this test.
		ActiveButton other = new GameObject("OtherButton").AddComponent<ActiveButton>();
		other.transform.position = new Vector3(3, 0, 3);
		Engine.Frame();
		Unit enemy = Game.UnitNamed("Enemy");
		GameObject sides = GameObject.Find("TeleportA").GetComponent<TeleportationManager>().teleportSides;
		// The computer unit on the teleport cell (2,0) leaves the sides off, and stepping on the
		// door button at (0,2) switches them on, yet UsedActiveTiles stays empty because only user
		// units are recorded.
		enemy.Move(new Point(2, 0));
		Assert.False(sides.activeSelf);
		enemy.Move(new Point(0, 2));
		Assert.True(sides.activeSelf);
		Assert.Empty(mission.UsedActiveTiles);

		enemy.Move(new Point(5, 3));
		Assert.True(mission.IsAnyFactionUnitAtPoint(Faction.Comp));
		Assert.False(mission.IsAnyFactionUnitAtPoint(Faction.User));
		// The Ranger on the same button records it once.
		Game.UnitNamed("Ranger").Move(new Point(0, 2));
		Assert.Equal(new BaseActiveTile[] { GameObject.Find("DoorButton").GetComponent<ActiveButton>() }, mission.UsedActiveTiles);
		Assert.Null(mission.GetActiveTileInCell(new Point(3, 3)));
		Assert.NotNull(mission.GetActiveTileInCell(new Point(2, 0)));
	}

	[Fact]
	public void MoneyComesFromTheRewardTableWithAFirstWinBonus() {
		Mission mission = Game.Started();
		UIButtonClick.difficultyLevel = (int)MissionDifficulty.Hard;
		// At Hard difficulty a first win gives the table's 600 plus a 200 bonus, and once
		// LastWinMissionIndex is 0 the bonus is dropped.
		Assert.Equal(600 + 200, mission.CalcMissionMoney());
		MissionsInfo.LastWinMissionIndex = 0;
		Assert.Equal(600, mission.CalcMissionMoney());
		MissionRewardData[] table = MissionsInfo.MissionReward;
		// MissionReward is static, so the empty table that yields the 350 fallback is swapped back
		// in finally, even if the assertion throws.
		MissionsInfo.MissionReward = new MissionRewardData[0];
		try {
			Assert.Equal(350, mission.CalcMissionMoney());
		} finally {
			MissionsInfo.MissionReward = table;
		}
	}

	[Fact]
	public void SequentialObjectivesSucceedOneAfterAnotherAndTheResultIsKept() {
		Mission mission = Game.Mission1();
		MissionObjective first = mission.missionObjectives[0];
		GameObject point = new GameObject("Point");
		// World (1,0,1) is cell (1,1), the cell the Ranger moves to below.
		point.transform.position = new Vector3(1, 0, 1);
		MissionObjective second = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.ReachPoint, points = new[] { point } };
		Building building = new GameObject("House").AddComponent<Building>();
		MissionObjective house = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.DestroyBuilding, buildings = new List<BaseBuilding> { building } };
		mission.missionObjectives = new[] { first, second, house };
		// In sequential mode the first frame is expected to make house and first current, with no
		// markers for second yet.
		mission.checkSequentially = true;
		Engine.Frame();
		Assert.Equal(new[] { house, first }, mission.CurrentObjectives);
		Assert.Null(second.effectMarkers);
		GameObject marker = first.effectMarkers[0];

		Game.UnitNamed("Scout").Move(new Point(5, 3));
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// see, so this confirms first's marker was destroyed when it succeeded.
		Assert.True(marker == null);
		Assert.Same(second, mission.CurrentObjective);
		Assert.Single(second.effectMarkers);
		Game.UnitNamed("Ranger").Move(new Point(1, 1));
		Assert.Same(house, mission.CurrentObjective);
		Assert.Equal(MissionStatus.MissionInProgress, mission.Status);

		building.Health = 0;
		// A move is needed after the building dies, because the status is re-checked after a move.
		Game.UnitNamed("Ranger").Move(new Point(2, 2));
		Assert.Equal(MissionStatus.MissionSucceded, mission.Status);
		// Losing every user unit after the win leaves MissionSucceded in place, so the result is
		// kept.
		Game.UnitNamed("Scout").Health = 0;
		Game.UnitNamed("Ranger").Health = 0;
		Assert.Equal(MissionStatus.MissionSucceded, mission.Status);
	}

	[Fact]
	public void AllAtOnceObjectivesEachSucceedOnce() {
		Mission mission = Game.Mission1();
		MissionObjective reach = mission.missionObjectives[0];
		MissionObjective kill = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.KillUnit, units = new List<Unit> { Game.UnitNamed("Transport") } };
		mission.missionObjectives = new[] { reach, kill };
		Engine.Frame();
		Unit scout = Game.UnitNamed("Scout");
		scout.Move(new Point(5, 3));
		// Scout leaves the point again, but reach stays Succeeded with its markers removed, and
		// only kill remains current.
		scout.Move(new Point(0, 0));
		Assert.Equal(MissionObjectiveStatus.Succeeded, reach.status);
		Assert.Null(reach.effectMarkers);
		Assert.Equal(new[] { kill }, mission.CurrentObjectives);
		// Transport survives two shots and dies on the third, so the mission is still in progress
		// before each shot and succeeds only after the loop.
		for (int i = 0; i < 3; i++) {
			Assert.Equal(MissionStatus.MissionInProgress, mission.Status);
			scout.Shoot(Game.UnitNamed("Transport"));
		}
		Assert.Equal(MissionStatus.MissionSucceded, mission.Status);
	}

	[Fact]
	public void ARespawnPointBringsItsUnitInAfterTheComputersTurnWatchedByTheMission() {
		Game.Mission1();
		GameObject reserveObject = new GameObject("Reserve");
		// The reserve unit starts inactive at cell (3,4) and should only appear once its spawn
		// point fires.
		reserveObject.SetActive(false);
		reserveObject.transform.position = new Vector3(3, 0, 4);
		Unit reserve = reserveObject.AddComponent<Unit>();
		reserve.factionId = Faction.Comp;
		RespawnPoint spawn = new GameObject("Spawn").AddComponent<RespawnPoint>();
		spawn.startingFrom = 2;
		spawn.UnitInstance = reserve;
		SceneManager.Instance.RespawnPoints = new[] { spawn };
		Engine.Frame();
		SceneManager.Instance.EndTurn();
		Assert.False(reserveObject.activeSelf);
		// After two EndTurn calls RoundId reaches startingFrom 2, and the reserve joins the
		// computer faction at index 1 with EndMove subscribed.
		SceneManager.Instance.EndTurn();
		Assert.Equal(2, SceneManager.Instance.RoundId);
		Assert.Contains(reserve, SceneManager.Instance.factions[1].Units);
		Assert.NotNull(reserve.EndMove);
		// One more frame is needed before the map records the unit in its cell.
		Engine.Frame();
		Assert.Same(reserve, MapManager.Instance.GetObjectByCellIndex(new Point(3, 4)));
	}
}
