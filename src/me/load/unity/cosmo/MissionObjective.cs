using UnityEngine;
using System;
using System.Collections.Generic;

namespace me.load.unity.cosmo {
	/// <summary>
	/// One objective of a Mission. The arrays start empty; units and buildings stay null until
	/// Mission.FillArrays fills them from unitsRespawn and buildingsObjects.
	/// </summary>
	[Serializable]
	public class MissionObjective {
		public MissionObjectiveTypes missionObjectiveType;
		public GameObject[] points = new GameObject[0];
		public List<GameObject> effectMarkers;
		public RespawnPoint[] unitsRespawn = new RespawnPoint[0];
		public List<Unit> units;
		public GameObject[] buildingsObjects = new GameObject[0];
		public List<BaseBuilding> buildings;
		public MissionObjectiveStatus status;
	}
}
