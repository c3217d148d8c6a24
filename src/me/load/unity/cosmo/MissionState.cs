namespace me.load.unity.cosmo {
	/// <summary>
	/// Declared in ascending rank: Mission keeps the better state by comparing the values.
	/// </summary>
	public enum MissionState {
		Locked,
		OneStar,
		TwoStar,
		ThreeStar
	}
}
