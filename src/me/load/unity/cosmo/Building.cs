/*
 * A BaseBuilding with nothing added; all its state is inherited.
 */
namespace me.load.unity.cosmo {
	public class Building : BaseBuilding {
	}
}
