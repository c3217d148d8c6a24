/*
 * Kinds of map tile, graded by passability: flyable, passable or unpassable.
 */
namespace me.load.unity.cosmo {
	public enum TileType {
		Flyable,
		Passable,
		Unpassable
	}
}
