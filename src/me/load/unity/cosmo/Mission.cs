/*
 * Runs one mission scene's win and loss rules. On Start it restores any saved state, turns each
 * objective's spawn points and building objects into unit and building lists, places marker
 * effects on objective points, and hooks units' move-end and shoot-end events to
 * CheckMissionStatus. Each such event reads Status, which checks objectives either one at a time
 * in array order (checkSequentially, tracked by currentObjectiveId) or all unfinished ones
 * together, and caches a final win or loss in lastStatus. A final result clears the saved game,
 * ends statistics, updates stored progress and achievements, and shows the result screen one
 * second later with the AI switched off. The class also keeps the scene's active tiles and
 * triggers them when a unit enters their cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using me.load.unity.cosmo.achivements;
using ChartboostSDK;

namespace me.load.unity.cosmo {

public class Mission : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts reach the scene's mission through this static field; a second
	/// Mission in the scene would overwrite it.
	/// </summary>
	[System.NonSerialized]
    public static Mission Instance = null;
	
	public int Id = 0;
	
	public string missionName;
	public string                 description;
	
	/// <summary>
	/// When true, objectives must be completed in array order and only the one at
	/// currentObjectiveId is checked; when false, every unfinished objective is checked on each
	/// status read.
	/// </summary>
	public bool checkSequentially;
	/// <summary>
	/// Zero means no round limit. When it is positive, survive-style objectives succeed once
	/// RoundId exceeds it, and kill, reach and destroy objectives fail once RoundId reaches it
	/// without being met.
	/// </summary>
	public int roundsLimit = 0;
	
	public int CutMoveRadius = 0;
	
	
    public bool achiveScreen = false;
	
	public ToolTip[] ToolTips;
	public MissionObjective[] missionObjectives;
	
	/// <summary>
	/// Once this holds failed or succeeded, Status returns it without checking again, so the
	/// outcome cannot change afterward.
	/// </summary>
	private MissionStatus lastStatus = MissionStatus.MissionInProgress;
	
	private int m_BoughtBonusCount = 1;
	
	public int BoughtBonusCount
	{
		get{ return m_BoughtBonusCount; }
		set{ m_BoughtBonusCount = value; }
	}
	
	/// <summary>
	/// Tiles that can still be triggered; tiles that fire once are moved from here to
	/// m_UsedActiveTiles by ActivateTileInCell.
	/// </summary>
	List<BaseActiveTile> m_ActiveTiles = new List<BaseActiveTile>();
	List<BaseActiveTile> m_UsedActiveTiles = new List<BaseActiveTile>();
	/// <summary>
	/// Set when an enemy transport stands on a point of a DontLetReachPoint or Caravan objective;
	/// nothing in this class resets it.
	/// </summary>
	private bool m_lostOnCaravan;
	public List<BaseActiveTile> UsedActiveTiles { get { return m_UsedActiveTiles; } }
	
	private void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// The saved mission status is restored before FillArrays and SetUpMissionEffects read the
	/// objectives.
	/// </summary>
	private void Start()
	{
		
		Log.message("Mission.Start name={0}", Application.loadedLevelName);
		
		if(GameSettings.Instance.IsSavedGameState)
		{
			GameSettings.Instance.RestoreMissionStatus();
		}
		
		FillArrays();
		SetUpMissionEffects();
		SetUpStatusCheckHandlers();
		
		StatisticsManager.MissionStart();
		StatisticsManager.StartTurn(Faction.User);
		
        // Test versions only: an interstitial ad is cached at the default location.
        if(Versions.Instance.TestVesrion)  Chartboost.cacheInterstitial(CBLocation.Default);
	}
	
	
	
	/// <summary>
	/// Hooks CheckMissionStatus to the units of every faction. A unit whose EndMove already has any
	/// subscriber is skipped, which keeps repeated calls from adding the handler twice.
	/// </summary>
	public void SetUpStatusCheckHandlers()
	{
		foreach (FactionManager faction in SceneManager.Instance.factions)
		{
			foreach (Unit unit in faction.Units)
			{
				if(unit.EndMove != null)continue;
				
				unit.EndMove += CheckMissionStatus;
				unit.EndShoot += CheckMissionStatus;
			}
		}
	}
	
	
	
	/// <summary>
	/// Single-unit form of the hook above, with the same skip rule when EndMove is not null.
	/// </summary>
	public void SetUpStatusCheckHandlers(Unit unit)
	{
		if(unit.EndMove != null)return;
		
		unit.EndMove += CheckMissionStatus;
		unit.EndShoot += CheckMissionStatus;
	}
	
	
	
	/// <summary>
	/// Returns true while the mission runs and false once it has ended; it returns false at once
	/// while a ResultScreen instance exists.
	/// </summary>
	public bool CheckMissionStatus(System.Object sender)
	{
		if(ResultScreen.Instance != null)return false;
		
		switch (Status)
		{
			case MissionStatus.MissionFailed:
				// Loss: the saved game state is deleted, then the result screen is scheduled and
				// the enemy AI is stopped.
				GameSettings.Instance.DeleteCurrentGameState();
				
				StatisticsManager.MissionEnd();
				ShowResultScreen();
				TurnOffAI();
				return false;
			case MissionStatus.MissionSucceded:
				
			
				GameSettings.Instance.DeleteCurrentGameState();
				
				StatisticsManager.MissionEnd();
				
				MissionState state = GameSettings.Instance.GetMissionState(MissionsInfo.CurMission.sceneName);
				MissionState stateNew = MissionsInfo.GetCurMissionWinState();
				// Keeps the better of the stored and the new state by comparing enum values, so
				// MissionState members must be declared in ascending rank.
				GameSettings.Instance.SetMissionState(MissionsInfo.CurMission.sceneName, (stateNew > state ? stateNew : state));
				// The entry at CurMissionIndex is read as the next mission; the caravan and
				// survive achievements below depend on its stored state not being Locked.
				MissionInfo nextMission = MissionsInfo.missionsInfo[MissionsInfo.CurMissionIndex];
				MissionState nextMissionState = GameSettings.Instance.GetMissionState(nextMission.sceneName);
				
				if(achivements.Achivement.Instance != null)
				{
					achivements.Achivement.Instance.player = CalcMissionMoney();
					if(MissionsInfo.CurMissionDifficulty == MissionDifficulty.Hard)
					{
						achivements.Achivement.Instance.completeMissions = 1;//COMPLETE GAME!
					}
					
					// One Caravan objective is enough to set caravan; every Survive objective sets
					// save to 1 again.
					if(nextMissionState != MissionState.Locked)
					{
						foreach (var mo in missionObjectives)
						{
							if(mo.missionObjectiveType == MissionObjectiveTypes.Caravan)
							{
								achivements.Achivement.Instance.caravan = 1;
								break;
							}
						}
						
						foreach (var mo in missionObjectives)
						{
							if (mo.missionObjectiveType == MissionObjectiveTypes.Survive)
							{
								achivements.Achivement.Instance.save = 1;
							}
						}
					}
					
					// Zero user units lost on Hard difficulty grants the no-loss achievement.
					if(StatisticsManager.FactionData[(int)Faction.User].UnitsLost == 0 && MissionsInfo.CurMissionDifficulty == MissionDifficulty.Hard)
					{
						achivements.Achivement.Instance.completeMissionsWithoutLost = 1;//Complete game without units losts!
					}
					
					// With no queued achievements the result screen is shown now; otherwise only
					// achiveScreen is set to true and no result screen is shown here.
					if(achivements.Achivement.Instance.achivStack.Count == 0)
					{
						ShowResultScreen();
					}
					else
					{
						achiveScreen = true;
					}
				}
				else
				{
					ShowResultScreen();
				}
				
				
				return false;
				
				
			case MissionStatus.MissionInProgress:
				return true;
				
			default:
				return true;
		}
	}
	
	
	
		
	/// <summary>
	/// Creates markers for each current objective whose marker list is null or empty, so later
	/// calls add markers only for newly current objectives. Reach, flag and cube points get the
	/// destination effect, and flag and cube markers start inactive. DontLetReachPoint and Caravan
	/// points get the enemy destination effect. Other types get an empty list.
	/// </summary>
	private void SetUpMissionEffects()
	{
		Array.ForEach<MissionObjective>(CurrentObjectives, (mo) =>
		                                {
			if(mo.effectMarkers != null && mo.effectMarkers.Count > 0)		return;

			mo.effectMarkers = new List<GameObject>();
			switch(mo.missionObjectiveType)
			{
				case MissionObjectiveTypes.ReachPoint:
				case MissionObjectiveTypes.CaptureFlag:
				case MissionObjectiveTypes.CaptureCube:
					Array.ForEach<GameObject>(mo.points, delegate(GameObject point){ 
					GameObject fx = GameObject.Instantiate(PrefabsLibrary.Instance.fxDestination, point.transform.position, Quaternion.identity) as GameObject;
					
					if(mo.missionObjectiveType == MissionObjectiveTypes.CaptureFlag 
						|| mo.missionObjectiveType == MissionObjectiveTypes.CaptureCube){
						fx.SetActive(false);
					}
					
					mo.effectMarkers.Add(fx);});
					break;
		
			
				case MissionObjectiveTypes.DontLetReachPoint:
				case MissionObjectiveTypes.Caravan:
					Array.ForEach<GameObject>(mo.points, delegate(GameObject point){ mo.effectMarkers.Add(GameObject.Instantiate(PrefabsLibrary.Instance.fxEnemyDestination, point.transform.position, Quaternion.identity) as GameObject);});
					break;
			}
		});
	}
	
	
	/// <summary>
	/// Turns scene references into runtime lists: each respawn point's UnitInstance goes into
	/// units, and each building object's BaseBuilding goes into buildings. Null objectives are
	/// skipped. A null UnitInstance is dropped without a message, while a missing BaseBuilding is
	/// logged. An empty source array leaves the list null, and the save checks then fall back to
	/// the whole user faction.
	/// </summary>
	public void FillArrays()
	{
		foreach (MissionObjective mo in missionObjectives)
		{
			if (mo == null)
			{
				continue;
			}
			
			if (mo.unitsRespawn.Length > 0)
			{
				mo.units = new List<Unit>();
				for (int i = 0; i < mo.unitsRespawn.Length; i++)
				{
					Unit spawnedUnit = mo.unitsRespawn[i].UnitInstance;
					if (spawnedUnit != null)
					{
						mo.units.Add(spawnedUnit);
					}
				}
			}
			
			if (mo.buildingsObjects.Length > 0)
			{
				mo.buildings = new List<BaseBuilding>();
				for (int i = 0; i < mo.buildingsObjects.Length; i++)
				{
					BaseBuilding building = mo.buildingsObjects[i].GetComponent<BaseBuilding>();

					if (building != null)
					{
						mo.buildings.Add(building);
					}
					else 
					{
						Log.error(string.Format("Mission: {0} Objective: {1} - building set incorrectly", missionName, i));
					}
				}
			}
		}
	}

	
	
	#region CustomIsAllEnemiesDead
	/// <summary>
	/// Reads faction index 1 only: true when it has no living units.
	/// </summary>
	bool IsAllEnemiesDead
	{
		get
		{
			for (int i = 1; i < 2; i++)
			{
				if (SceneManager.Instance.factions[i].AliveUnitsCount != 0)
				{
					return false;  //survive all or kill all objectives will fail
				}
			}
			return true;
		}
	}
	#endregion

	#region BuildingsDead
	bool IsAllEnemyBuildingsDestroyed
	{
		get
		{
			for (int i = 1; i < 2; i++)
			{
				if (SceneManager.Instance.factions[i].AliveBuildingsCount != 0)
				{
					return false;
				}
			}
			return true;
		}
	}
	#endregion

	#region CustomIsTheyGotAmmoAllEnemies
	/// <summary>
	/// True when any unit of faction index 1 has ammo. The survive-style checks use its negation so
	/// that they also succeed once that faction runs out of ammo.
	/// </summary>
	bool IsEnemiesGotAmmo
	{
		get
		{
			for (int i = 1; i < 2; i++)
			{
				if (SceneManager.Instance.factions[i].IsAnybodyGotAmmo)
				{
					return true;	//if anybody has ammo
				}
			}
			return false;  // nobody has ammo
		}
	}
	#endregion

	#region CustomIsAnyUnitsAtPoint
	/// <summary>
	/// True when any unit of the faction stands on the map cell of any point of any current
	/// objective; positions are compared as cell indices.
	/// </summary>
	public bool IsAnyFactionUnitAtPoint(Faction  faction)
	{
		return (SceneManager.Instance.factions[(int)faction].Units.Exists((unit)=>
			{
				foreach (MissionObjective mo in CurrentObjectives)
				{
					foreach (GameObject gmo in mo.points)
					{
						if (unit.MapPosition == MapManager.Instance.GetCellIndexByPosition(gmo.transform.position))
						{
							return true;
						}
					}

				}
				return false;
			}
		));
	}
	/// <summary>
	/// True when any listed unit's cell matches a point's cell. Each match also calls BreakUndo,
	/// even when the caller is only testing for failure.
	/// </summary>
	public static  bool IsAnyUnitsAtPoint(List<Unit> units, GameObject[] points)
	{
		return (units.Exists(unit=>
		                     Array.Exists<GameObject>(points, point=>
		                          {
			bool res = MapManager.Instance.GetCellIndexByPosition(point.transform.position) == unit.MapPosition;
			if(res)
			{
				InputManager.Instance.BreakUndo();
			}
			
			return res;
			}
			
		)));
	}
	#endregion
	
	#region CustomCheckMissionObjectives
	/// <summary>
	/// Starts from "the user has a living unit" and ANDs in the type's conditions, so losing every
	/// user unit blocks success. In sequential mode past the last objective, it returns that base
	/// value. Example: SaveAllUnits with roundsLimit 10 succeeds on round 11 if every tracked unit
	/// lives.
	/// </summary>
	public bool IsMissionObjectiveSucceeded(MissionObjective currentObjective)
	{
		bool result = (SceneManager.Instance.factions[(int)Faction.User].AliveUnitsCount > 0);
		if(checkSequentially && currentObjectiveId >= missionObjectives.Length)
		{
			return result;
		}
		
		switch(currentObjective.missionObjectiveType)
		{
			case MissionObjectiveTypes.SaveAllUnits:
			{
				if(roundsLimit > 0)
				{
					result &= (SceneManager.Instance.RoundId > roundsLimit);
				}
				else
				{
					// Without a round limit, outlasting the enemy means it is dead or out of ammo.
					result &= (IsAllEnemiesDead || !IsEnemiesGotAmmo);
				}

				result &= BaseUnit.IsAllUnitsAlive(currentObjective.units == null?SceneManager.Instance.factions[(int)Faction.User].Units : currentObjective.units);
			}
			break;
			case MissionObjectiveTypes.SaveAtLeastOneUnit:
			{
				if(roundsLimit > 0)
				{
					result &= (SceneManager.Instance.RoundId > roundsLimit);
				}
				else
				{
					result &= (IsAllEnemiesDead || !IsEnemiesGotAmmo);
				}

				result &=BaseUnit.IsAnyUnitsAlive(currentObjective.units == null?SceneManager.Instance.factions[(int)Faction.User].Units : currentObjective.units);
			}
			break;
			
			case MissionObjectiveTypes.KillAll:
			{
				result &= IsAllEnemiesDead;
				
				// Any respawn point with startingFrom at or after the current round blocks
				// success; for example, startingFrom 5 blocks it through round 5 and allows it
				// from round 6.
				foreach (RespawnPoint respawnPoint in SceneManager.Instance.RespawnPoints)
				{
					if(respawnPoint.startingFrom >= SceneManager.Instance.RoundId)
					{
						result = false;
						break;
					}
				}
			}
			break;
			
			case MissionObjectiveTypes.KillUnit:
				// Every listed unit must be dead; an empty list keeps the base result.
				foreach(var unit  in currentObjective.units){
					result &= unit.IsDead;
				}
				break;
			
			case MissionObjectiveTypes.Survive:
			{
				if(roundsLimit > 0)
				{
					result &= (SceneManager.Instance.RoundId > roundsLimit);
				}
				else
				{
					result &= IsAllEnemiesDead;
				}
			}
			break;
			
			case MissionObjectiveTypes.CaptureFlag:
			case MissionObjectiveTypes.CaptureCube:
			{	
				bool pointFound = false; //MUST Found by the area! Not the index of current point! pay attention [mutly areas, etc]  (#238 кубы и флаги работают только для одной области захвата.)
				// Only the first user unit found on any point is tested. Every marker of the
				// objective must be active, and that unit must carry a CaptureFlag. If no unit
				// stands on a point, the check fails.
				foreach (Unit unit in SceneManager.Instance.factions[(int)Faction.User].Units)
				{
					foreach (GameObject gmo in currentObjective.points)
					{
						if (unit.MapPosition == MapManager.Instance.GetCellIndexByPosition(gmo.transform.position))
						{
							if(currentObjective.effectMarkers != null) {
								for (int i = 0; i < currentObjective.effectMarkers.Count; ++i) {
									result &= currentObjective.effectMarkers[i].activeSelf; //if all effectMarkers are actived
								}
							}
					    

							result &= (unit.CaptureFlag != null); //create flag for our unit
							
							pointFound = true;
							break;
						}
					}
					if(pointFound)
					{
						break;
					}
				}
				
				if(!pointFound)
				{
					result = false;
				}
			}
			break;
			
			
			case MissionObjectiveTypes.ReachPoint:
			{	
				// Uses the objective's own units when it has any, and the whole user faction
				// otherwise; all markers must also be active.
				if(currentObjective.units != null && currentObjective.units.Count > 0)
				{
					result &= IsAnyUnitsAtPoint(currentObjective.units, currentObjective.points);
					if(currentObjective.effectMarkers != null) {
						for (int i = 0; i < currentObjective.effectMarkers.Count; ++i) {
							result &= currentObjective.effectMarkers[i].activeSelf; //if all effectMarkers are actived
						}
					}
				}
				else
				{
					result &= IsAnyUnitsAtPoint(SceneManager.Instance.factions[(int)Faction.User].Units, currentObjective.points);
					if(currentObjective.effectMarkers != null) {
						for (int i = 0; i < currentObjective.effectMarkers.Count; ++i) {
							result &= currentObjective.effectMarkers[i].activeSelf; //if all effectMarkers are actived
						}
					}
				}
			}
			break;
			case MissionObjectiveTypes.Caravan:
			{
				// Succeeds once the round limit is passed or no enemy transport is alive; the
				// empty branch keeps the base result.
				if(((roundsLimit > 0 &&  SceneManager.Instance.RoundId > roundsLimit) || !BaseUnit.IsAnyTransportAlive(SceneManager.Instance.factions[(int)Faction.Comp].Units)))
				{
				}
				else
				{
					result = false;
				}
				
			}
			break;
			
			case MissionObjectiveTypes.DontLetReachPoint:
			{
				// Succeeds once the round limit is passed or every tracked unit is dead; with null
				// units, only the round limit can bring success.
				if((roundsLimit > 0 &&  SceneManager.Instance.RoundId > roundsLimit) || (currentObjective.units != null && !BaseUnit.IsAnyUnitsAlive(currentObjective.units)))
				{
				}
				else
				{
					result = false;
				}
			}
			break;
			
			case MissionObjectiveTypes.DestroyBuilding:
				// Every listed building must be dead; the foreach casts each entry to Building.
				foreach(Building building  in currentObjective.buildings){
					result &=building.IsDead;
				}
				break;
				
			case MissionObjectiveTypes.SaveAtLeastOneBuilding:
			{
				if(roundsLimit > 0)
				{
					result &= (SceneManager.Instance.RoundId > roundsLimit);
				}
				else
				{
					result &= (IsAllEnemiesDead || !IsEnemiesGotAmmo);
				}

				result &=BaseBuilding.IsAnyBuildingsAlive(currentObjective.buildings == null?SceneManager.Instance.factions[(int)Faction.User].Buildings : currentObjective.buildings);
			}
			break;
			
			case MissionObjectiveTypes.SaveAllBuildings:
			{
				if(roundsLimit > 0)
				{
					result &= (SceneManager.Instance.RoundId > roundsLimit);
				}
				else
				{
					result &= (IsAllEnemiesDead || !IsEnemiesGotAmmo);
				}

				result &=BaseBuilding.IsAllBuildingsAlive(currentObjective.buildings == null?SceneManager.Instance.factions[(int)Faction.User].Buildings : currentObjective.buildings);
			}
			break;
		}
		
		return result;
	}
	#endregion

	#region CustomCheckMissionFails
	/// <summary>
	/// Returns failure before any type check when sequential mode has passed the last objective,
	/// when the user has no living units, or when any must-survive unit is dead. Otherwise it ORs
	/// the type's loss conditions into false.
	/// </summary>
	public bool IsMissionObjectiveFailed(MissionObjective currentObjective)
	{
		if ((checkSequentially && currentObjectiveId >= missionObjectives.Length) ||	
		(SceneManager.Instance.factions[(int)Faction.User].AliveUnitsCount == 0) ||	//impossible to succeed
		((SceneManager.Instance.factions[(int)Faction.User].MustSurviveUnits.Count > 0) && (SceneManager.Instance.factions[(int)Faction.User].MustSurviveUnits.Exists(unit => unit.IsDead))) )		//any vip unit is dead
		{
			//don't even check mission objectives - fail definitely all otherwise
			//impossible to succeed, anyway
			return true;
		}
		bool result = false;
		switch (currentObjective.missionObjectiveType)
		{
			case MissionObjectiveTypes.SaveAllUnits:
				result |= !BaseUnit.IsAllUnitsAlive(currentObjective.units == null?SceneManager.Instance.factions[(int)Faction.User].Units:currentObjective.units);
				break;
			case MissionObjectiveTypes.SaveAtLeastOneUnit:
				result |= !BaseUnit.IsAnyUnitsAlive(currentObjective.units == null?SceneManager.Instance.factions[(int)Faction.User].Units:currentObjective.units);
				break;
			case MissionObjectiveTypes.KillAll:
			{
				if(roundsLimit > 0)
				{
					// From the limit round on, living enemies mean a loss; for example,
					// roundsLimit 8 fails from round 8. Separately, a user with no ammo while
					// enemies live also loses.
					result |= ((SceneManager.Instance.RoundId >= roundsLimit) && !IsAllEnemiesDead);
				}

				result |= (!SceneManager.Instance.factions[(int)Faction.User].IsAnybodyGotAmmo && !IsAllEnemiesDead);
			}
			break;
			case MissionObjectiveTypes.KillUnit:
			{
				if(roundsLimit > 0)
				{
					// Only with a round limit: from that round on, any surviving target or a user
					// without ammo means a loss.
					result |= ((SceneManager.Instance.RoundId >= roundsLimit) &&
					           (
						(currentObjective.units != null && BaseUnit.IsAnyUnitsAlive(currentObjective.units))
						||  !SceneManager.Instance.factions[(int)Faction.User].IsAnybodyGotAmmo
						
						)
					           );
				}
			}
			break;
			
			case MissionObjectiveTypes.ReachPoint:
			case MissionObjectiveTypes.CaptureFlag:
			case MissionObjectiveTypes.CaptureCube:
			{
				// Without a round limit these types never fail here; with one, reaching it with no
				// chosen unit on a point means a loss.
				if(roundsLimit == 0)
				{
					break;
				}
				if(currentObjective.units != null && currentObjective.units.Count > 0)
				{
					result |= ((SceneManager.Instance.RoundId >= roundsLimit) &&  !IsAnyUnitsAtPoint(currentObjective.units, currentObjective.points));
				}
				else
				{
					result |= ((SceneManager.Instance.RoundId >= roundsLimit) &&  !IsAnyUnitsAtPoint(SceneManager.Instance.factions[(int)Faction.User].Units, currentObjective.points));
				}
			}
			break;
			case MissionObjectiveTypes.DontLetReachPoint:
			case MissionObjectiveTypes.Caravan:
			{
				// Any enemy Transport on a point's cell fails the objective and sets
				// m_lostOnCaravan. The break leaves only the unit loop, and scanning further
				// points does not change the result.
				if(currentObjective.points != null)
				{
					bool pointFound = false; //MUST Found by the area! Not the index of current point! pay attention [mutly areas, etc]
					foreach (GameObject gmo in currentObjective.points)
					{
						foreach (Unit unit in SceneManager.Instance.factions[(int)Faction.Comp].Units)
						{
							if ((unit.unitType == UnitClassType.Transport)&&(unit.MapPosition == MapManager.Instance.GetCellIndexByPosition(gmo.transform.position)))
							{
								m_lostOnCaravan = true;
								result = true;
								pointFound = true;
								break;
							}
							if(pointFound)
							{
								break;
							}
						}
					}
				}
				
				
			}
			break;
			
			case MissionObjectiveTypes.DestroyBuilding:
			{
				if(roundsLimit > 0)
				{
					result |= ((SceneManager.Instance.RoundId >= roundsLimit) &&
					           (
						(currentObjective.buildings != null && BaseBuilding.IsAnyBuildingsAlive(currentObjective.buildings))
						||  !SceneManager.Instance.factions[(int)Faction.User].IsAnybodyGotAmmo
						)
					           );
				}
			}
			break;
			case MissionObjectiveTypes.SaveAllBuildings:
				result |= !BaseBuilding.IsAllBuildingsAlive(currentObjective.buildings == null?SceneManager.Instance.factions[(int)Faction.User].Buildings:currentObjective.buildings);
				break;
			case MissionObjectiveTypes.SaveAtLeastOneBuilding:
				result |=!BaseBuilding.IsAnyBuildingsAlive(currentObjective.buildings == null?SceneManager.Instance.factions[(int)Faction.User].Buildings:currentObjective.buildings);
				break;
		}
		
		return result;
	}
	#endregion

	/// <summary>
	/// Active objective index in sequential mode; it advances on each success and stops at
	/// missionObjectives.Length.
	/// </summary>
	int currentObjectiveId = 0;
	
	/// <summary>
	/// Failure is tested before success, so an objective meeting both conditions on the same check
	/// fails. The result is stored in the objective's status. A sequential success advances
	/// currentObjectiveId, so Status finds the finished objective at the index minus one.
	/// </summary>
	MissionObjectiveStatus CheckMissionObjective(MissionObjective currentObjective)
	{
		if (IsMissionObjectiveFailed(currentObjective))
		{
			return currentObjective.status = MissionObjectiveStatus.Failed;
		}

		if (IsMissionObjectiveSucceeded(currentObjective))
		{
			if(checkSequentially && currentObjectiveId < missionObjectives.Length){
				currentObjectiveId++;
			}

			return currentObjective.status = MissionObjectiveStatus.Succeeded;
		}

		return currentObjective.status = MissionObjectiveStatus.InProgress;
	}
	
	/// <summary>
	/// Reading this property has side effects: it advances objectives, destroys markers and creates
	/// new ones. A final result is cached in lastStatus.
	/// </summary>
	public MissionStatus Status
	{
		get
		{
			if (lastStatus == MissionStatus.MissionFailed || lastStatus == MissionStatus.MissionSucceded)
			{
				return lastStatus;
			}

			if (checkSequentially)
			{
				// Indexing here stays in range because the cached success above is returned once
				// the index reaches the array length.
				MissionObjective objCurrent = missionObjectives[currentObjectiveId];
				switch (CheckMissionObjective(objCurrent))
				{
					case MissionObjectiveStatus.Failed:
						return lastStatus = MissionStatus.MissionFailed;
					case MissionObjectiveStatus.Succeeded:
						{
							// Effects and flags destroying
							
							if (missionObjectives[currentObjectiveId - 1].effectMarkers != null)
							{
								// ForEach keeps iterating the list it was given, even though the
								// callback sets the objective's effectMarkers field to null.
								missionObjectives[currentObjectiveId - 1].effectMarkers.ForEach(effect => {
									
									GameObject.DestroyObject(effect);
									
									missionObjectives[currentObjectiveId - 1].effectMarkers = null;
									});
							}

							if (currentObjectiveId >= missionObjectives.Length)
							{
								return lastStatus = MissionStatus.MissionSucceded;
							}
							else
							{
								// More objectives remain, so markers are created for the new
								// active one.
								SetUpMissionEffects();

								return lastStatus = MissionStatus.MissionInProgress;
							}
						}
					case MissionObjectiveStatus.InProgress:
						return lastStatus = MissionStatus.MissionInProgress;
					default:
						break;
				}
			}
			else
			{
				// Only objectives not yet succeeded are checked again, so a success stays final
				// even if its condition later stops holding. Any failure ends the mission.
				MissionObjective[] currentObjectives = Array.FindAll<MissionObjective>(missionObjectives, (mo) =>
				                                                                       {
					return (mo.status != MissionObjectiveStatus.Succeeded);
				});
				//win status is gained on last check!
				bool allObjectivesIsSuccess = false;

                // Win On last check :)
				foreach (MissionObjective objInProgress in currentObjectives)
				{
					
					switch (CheckMissionObjective(objInProgress))
					{
						case MissionObjectiveStatus.Failed:
							return lastStatus = MissionStatus.MissionFailed;
						case MissionObjectiveStatus.Succeeded:
							{
								// Effects and flags destroying
								if (objInProgress.effectMarkers != null)
								{
									objInProgress.effectMarkers.ForEach(effect => {
										
										GameObject.DestroyObject(effect);
										});
									objInProgress.effectMarkers = null;
								}

								allObjectivesIsSuccess = true;

							}
							break;
						case MissionObjectiveStatus.InProgress:
							break;
						default:
							break;
					}
				}
				
				
				
				// The win requires a success on this pass and every checked objective now
				// Succeeded. For example, if two of three objectives succeeded earlier, the win
				// comes on the check where the third succeeds.
				if(allObjectivesIsSuccess)
				{
					if(Array.Exists(currentObjectives, mo => mo.status != MissionObjectiveStatus.Succeeded) == false)
					{
						
							return lastStatus = MissionStatus.MissionSucceded;
					}
				}
				
			}
			return lastStatus = MissionStatus.MissionInProgress;
		}
	}
	
	#region Active Tiles
	
	public void AddActiveTile(BaseActiveTile tile)
	{
		m_ActiveTiles.Add(tile);
	}
	public void RemoveActiveTile(BaseActiveTile tile)
	{
		m_ActiveTiles.Remove(tile);
	}
	
	/// <summary>
	/// The index advances only when nothing is removed, so the element shifted into slot i is not
	/// skipped.
	/// </summary>
	public void DeleteSameTypeActiveButtons(ActiveButton.ActiveTileType type)
	{
		ActiveButton button = null;
		int i = 0;
		while(i < m_ActiveTiles.Count)
		{
			button = (m_ActiveTiles[i] as ActiveButton);
			if(button != null && button.tileType == type)
			{
				m_ActiveTiles.RemoveAt(i);
			}
			else
			{
				++i;
			}
		}
	}
	
	
	/// <summary>
	/// Returns the first active tile in the cell, or null.
	/// </summary>
	public BaseActiveTile GetActiveTileInCell(Point cell)//Attempt to safe teleportation
	{
		foreach(var tl in m_ActiveTiles)
		{
			if(tl.MapPosition == cell)
			{
				return tl;
			}
		}
		
		return null;
	}
	/// <summary>
	/// Teleport tiles are switched on when isFirstPass is true and off otherwise; a user unit is
	/// teleported only when it is false. Teleport tiles stay in the active list. Other tiles act
	/// only for user units and then move to the used list, so each fires once.
	/// </summary>
	public void ActivateTileInCell(Point cell, BaseUnit unit, bool isFirstPass)
	{
		BaseActiveTile tile = GetActiveTileInCell(cell);
		BaseActiveTile toDelete = null;
		
		if(tile != null)
		{
			TeleportationManager teleportationManager = tile.GetComponent<TeleportationManager>();
			if(teleportationManager != null)
			{
				if(isFirstPass)
				{
					teleportationManager.TurnTeleports(true);
				}
				else
				{
					teleportationManager.TurnTeleports(false);
				}
			
					if(unit.factionId == Faction.User && !isFirstPass)
					{
						teleportationManager.Teleportation(unit);
					}
			}
			else
			{
				if (unit.factionId == Faction.User)
				{
					tile.DoAction(unit);
				
					toDelete = tile;
				}
			}
		
		}
	
		if(toDelete != null)
		{
			m_UsedActiveTiles.Add(toDelete);
			RemoveActiveTile(toDelete);
		}
	}
	
	#endregion
	
	#region CurrentObjective
	/// <summary>
	/// Sequential mode returns every DestroyBuilding objective plus the active one, so the active
	/// one appears twice if it is itself DestroyBuilding. Parallel mode returns every objective not
	/// yet succeeded.
	/// </summary>
	public MissionObjective[] CurrentObjectives
	{
		get
		{
			if (checkSequentially)
			{
				//get all building Objectives and add to array current objective
				List<MissionObjective> resList = new List<MissionObjective>(Array.FindAll<MissionObjective>(missionObjectives, 
				                                                                                                 (mo) => 
				                                                                                                 {
					return (mo.missionObjectiveType == MissionObjectiveTypes.DestroyBuilding );//will always check building objectives
				}
				) );
				
				resList.Add(missionObjectives[this.currentObjectiveId]);
				return resList.ToArray();
			}
			else
			{
				return Array.FindAll<MissionObjective>(missionObjectives, 
				                                       (mo) => {
					return (mo.status != MissionObjectiveStatus.Succeeded);
				}
				);
			}
		}
	}
	#endregion

	public MissionObjective CurrentObjective//for tutorial #619
	{
		get
		{
			return missionObjectives[currentObjectiveId];
		}
	}

	#region Custom Calc Mission money
	/// <summary>
	/// Money is computed before LastWinMissionIndex is updated, so the first-win bonus in
	/// CalcMissionMoney still applies.
	/// </summary>
	IEnumerator ActivateResultScreen(float time, GameObject resultScreen)
	{
		yield return new WaitForSeconds(time);
		
		if(ResultScreen.Instance != null)
		{
			TurnOffAI();
			
			ResultScreen.Instance.gameObject.SetActive(true);
			
			InputManager.Instance.EnableMovingInput = false;
			
			if(Status == MissionStatus.MissionSucceded)
			{
				resultScreen.GetComponent<ResultScreen>().moneyGained = CalcMissionMoney();
				MissionsInfo.LastWinMissionIndex = MissionsInfo.CurMissionIndex;
			}
		}
	}

	/// <summary>
	/// The window is created hidden and parented to the GUI camera, then shown one second later by
	/// ActivateResultScreen.
	/// </summary>
	public void ShowResultScreen()
	{	
		UIController.Instance.UnSelectUnit();

		BaseWindow window = WindowsManager.Instance.ShowResultScreenWindow();

		window.gameObject.SetActive(false);

		window.transform.parent = UIMenuButtons.Instance.GUICamera.transform;
		
		StartCoroutine(ActivateResultScreen(1, window.gameObject));

	}
	
	public void TurnOffAI()
	{
        // Faction.Comp holds the AI-controlled units. They are switched off together with the
        // AIManager.
        GetComponent<AIManager>().enabled = false;

		for (int i = 0; i < SceneManager.Instance.factions[(int)Faction.Comp].Units.Count; i++)
		{
			SceneManager.Instance.factions[(int)Faction.Comp].Units[i].enabled = false;
		}
	}

	public void TurnOnAI()
	{
        GetComponent<AIManager>().enabled = true;
		
		for (int i = 0; i < SceneManager.Instance.factions[(int)Faction.Comp].Units.Count; i++)
		{
			SceneManager.Instance.factions[(int)Faction.Comp].Units[i].enabled = true;
		}
	}

	public bool GetAIEnable()
	{
		return GetComponent<AIManager>().enabled;
	}

	/// <summary>
	/// The base reward is read from MissionReward at Id - 1, indexed by difficulty, so Id counts
	/// from 1; with an empty table it is 350. WinBonus is added while LastWinMissionIndex is below
	/// CurMissionIndex. For example, a base of 200 with WinBonus 100 on a first win gives 300.
	/// </summary>
	public int CalcMissionMoney()
	{
		int money = 0;
		if(MissionsInfo.MissionReward.Length > 0)
		{
			money = MissionsInfo.MissionReward[Id - 1].MissionReward[(int)MissionsInfo.CurMissionDifficulty];
		}
		else
		{
			money = 350;
		}
				
		//add money for win first time only
		if(MissionsInfo.LastWinMissionIndex < MissionsInfo.CurMissionIndex)
		{
			money += MissionsInfo.MissionReward[Instance.Id-1].WinBonus;
		}

		return money;

	}
	#endregion

	public bool LostCaravanOn { get { return this.m_lostOnCaravan; } }

}

}
