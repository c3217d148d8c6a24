namespace me.load.unity.cosmo {
	/// <summary>
	/// A window that is the root of its scene.
	/// </summary>
	public class BaseSceneWindow : BaseWindow {
		protected virtual void Awake() {
		}
	}
}
