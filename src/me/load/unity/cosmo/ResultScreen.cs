using UnityEngine;

namespace me.load.unity.cosmo {
	/// <summary>
	/// The end of a mission: shown, it labels the outcome and credits moneyGained.
	/// </summary>
	public class ResultScreen : BaseWindow {
		public static ResultScreen Instance;

		public int moneyGained;
		public UILabel ResultText;

		private void Awake() {
			Instance = this;
		}

		protected override void Start() {
			base.Start();
			bool won = (Mission.Instance.Status == MissionStatus.MissionSucceded);
			ResultText.text = string.Format(LocalizationManager.GetText(won ? "ResultScreenWin" : "ResultScreenLost"), moneyGained);
			GameSettings.Instance.AddMoney(moneyGained);
		}
	}
}
