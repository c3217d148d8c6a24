namespace me.load.unity.cosmo {
	/// <summary>
	/// Cast to int, a column of MissionRewardData.MissionReward.
	/// </summary>
	public enum MissionDifficulty {
		Easy,
		Middle,
		Hard
	}
}
