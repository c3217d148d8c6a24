/*
 * Moves its object once along a randomly bent path that runs from where it starts to
 * BaseUnit.targetPos. On Start, the path is generated, and then iTween moves the object along it
 * in 1.2 seconds at linear speed, turned to face along the path. When the move ends, iTween calls
 * EndMove by name, which raises OnEndMove for any listeners.
 */
using UnityEngine;
using System;
using me.load.unity.cosmo;

using Random = UnityEngine.Random;

namespace me.load.unity.iTweens
{
	public class PathGenerator : MonoBehaviour
	{
		public delegate void EndMoveHandler(); // declaration
		public event EndMoveHandler OnEndMove;

		public Vector2 pointCountRange;
		public Vector2 pointDeviationRange;
		public Vector2 heightRange;
		public Vector2 pathLengthRange;

		public int pointCount;
		public float pointDeviation;
		public float height;
		public float pathLength;

		private Vector3[] path;
		private Vector3 rootPosition;

		private void Start() 
		{
			GenerateRandomPath();
			iTween.MoveTo (gameObject, iTween.Hash (
				"path", path,
				"time", 1.2,
				"easetype", iTween.EaseType.linear,
				"orienttopath", true,
				"oncomplete", "EndMove"
				));
		}

		/// <summary>
		/// Must keep this name, since iTween invokes it by the "oncomplete" string.
		/// </summary>
		private void EndMove()
		{
			if(OnEndMove!=null)
			{
				OnEndMove();
			}
		}

		public void OnDrawGizmos() 
		{
			if (path != null && path.Length > 0) 
			{
				iTween.DrawPath(path);
			}
		}

		private void GenerateRandomPath() 
		{
			// The float Range may return the maximum, while the int Range calls below exclude
			// their maximum.
			pointCount = (int)Random.Range(pointCountRange.x, pointCountRange.y);
			pointDeviation = Random.Range((int)pointDeviationRange.x, (int)pointDeviationRange.y);
			height = Random.Range((int)heightRange.x, (int)heightRange.y);
			pathLength = Random.Range((int)pathLengthRange.x, (int)pathLengthRange.y);
			rootPosition = transform.position;

			// Room for the start point, pointCount intermediate points and the target end point.
			path = new Vector3[pointCount+2];
			// E.g. pathLength 10 and pointCount 4 give segment 2.5, so intermediate x values are
			// root.x plus 2.5, 5, 7.5 and 10.
			float segment = pathLength / pointCount;

			path[0] = rootPosition;
			path[pointCount + 1] = BaseUnit.targetPos;

			for (int i = 1; i < pointCount+1; i++) 
			{
				float z = rootPosition.z + Random.Range(-pointDeviation, pointDeviation);
				// Each intermediate point is lifted by height and jittered by up to pointDeviation
				// in y and z.
				float y = rootPosition.y + Random.Range(-pointDeviation, pointDeviation) + height;
				float x = rootPosition.x + segment * i;
				path[i] = new Vector3(x, y, z);
			}
		}
	}


}
