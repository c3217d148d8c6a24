namespace me.load.unity.cosmo {
	/// <summary>
	/// Cast to int, a side indexes SceneManager.factions and StatisticsManager.FactionData.
	/// </summary>
	public enum Faction {
		User = 0,
		Comp = 1,
		Cyan = User
	}
}
