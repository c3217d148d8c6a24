/*
 * A unit's class; IsAnyTransportAlive looks for living Transport units.
 */
namespace me.load.unity.cosmo {
	public enum UnitClassType {
		Fighter,
		Transport
	}
}
