/*
 * Holds one grid cell's type and its X, Y map coordinates, and in the editor draws a wire sphere
 * colored by type while the shared debug flag is on.
 */
using UnityEngine;


#region TDS
namespace me.load.unity.cosmo {
	public class Tile : MonoBehaviour {

		#region Public fields

		public TileType tileType;
		/// <summary>
		/// Wraps the static flag, so setting it on any tile turns drawing on or off for every tile.
		/// </summary>
		public bool isDebug { get {return pisDebug;} set {pisDebug = value;} }
		public static bool pisDebug = false;
		#endregion

		#region Public methods
		
		public int X;
		public int Y;


		public Point MapPosition {
			get { return new Point(X, Y); }
		}

		void OnDrawGizmos () {
			if(pisDebug){
				// Tile types not listed draw with whatever Gizmos color was set last.
				switch (tileType) {
				case TileType.Flyable:
					Gizmos.color = Color.cyan;
					break;
			
				case TileType.Passable:
					Gizmos.color = Color.yellow;
					break;

				case TileType.Unpassable:
					Gizmos.color = Color.magenta;
					break;
				}
				Gizmos.DrawWireSphere (transform.position, 0.5f);
			}
		}
	}



	#endregion
}
#endregion
