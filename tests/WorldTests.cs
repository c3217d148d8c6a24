/*
 * Plays parts of a started mission1 through unit shots and moves, SceneManager.EndTurn, simulated
 * seconds and button presses. It then reads back StatisticsManager figures and saved statistics,
 * teleport results on the map, camera and input, and the tip window's texts and buttons. A handler
 * added to the static OnEndTeleport event is removed in finally so that it cannot affect other
 * tests.
 */
using System;
using UnityEngine;
using me.load.unity;
using me.load.unity.cosmo;
using me.load.unity.cosmo.achivements;
using Xunit;

/// <summary>Statistics, teleporters and tips in mission1.</summary>
public class WorldTests {
	[Fact]
	public void StatisticsCountShotsKillsTurnsAndTimePerSide() {
		Game.Started();
		// Three shots from Scout give the user side 3 ammo shot, 12 damage and one kill, and the
		// computer side 12 damage received and one unit lost.
		for (int i = 0; i < 3; i++) Game.UnitNamed("Scout").Shoot(Game.UnitNamed("Enemy"));
		StatisticsManager.FactionStatistics user = StatisticsManager.FactionData[0], comp = StatisticsManager.FactionData[1];
		Assert.Equal(new[] { 3, 12, 1 }, new[] { user.AmmoShot, user.DamageGivenTotal, user.UnitsKilled });
		Assert.Equal(new[] { 12, 1 }, new[] { comp.DamageReceivedUnits, comp.UnitsLost });
		// Two EndTurn calls with 2 simulated seconds between them count one user turn and about 2
		// seconds on the computer's side.
		SceneManager.Instance.EndTurn();
		Engine.Run(2);
		SceneManager.Instance.EndTurn();
		Assert.Equal(1, StatisticsManager.UserTurnsMade);
		Assert.Equal(2f, comp.TimeElapsed, 1);
		// The end-of-mission report shows UserTurnsMade=2 while the counter reads 1.
		Assert.Contains("UserTurnsMade=2", Game.Output(StatisticsManager.MissionEnd));
		// A string with only two fields throws on restore, since more fields are read.
		Assert.Throws<IndexOutOfRangeException>(() => user.RestoreSaved("1|2"));
	}

	[Fact]
	public void SavedStatisticsAreReadBackOnlyForTheirMission() {
		Game.Started();
		Game.UnitNamed("Scout").Shoot(Game.UnitNamed("Enemy"));
		SceneManager.Instance.EndTurn();
		Engine.Run(1.5f);
		string factions = StatisticsManager.FactionData[0].CodeToString() + ";" + StatisticsManager.FactionData[1].CodeToString();
		// Statistics saved under mission2 are ignored when mission1 starts, so the damage reads 0.
		Game.SaveGame("mission2", MissionDifficulty.Easy, 2, StatisticsManager.CodeToString(), factions);
		StatisticsManager.MissionStart();
		Assert.Equal(0, StatisticsManager.FactionData[1].DamageReceivedUnits);
		// Saved under mission1, "1|301.5" restores one user turn and 301.5 seconds, and the
		// faction string restores the single shot's 4 damage.
		Game.SaveGame("mission1", MissionDifficulty.Easy, 2, "1|301.5", factions);
		StatisticsManager.MissionStart();
		Assert.Equal(1, StatisticsManager.UserTurnsMade);
		Assert.Equal(4, StatisticsManager.FactionData[1].DamageReceivedUnits);
		Assert.Equal(301.5f, StatisticsManager.TotalTime, 1);
	}

	[Fact]
	public void AUserUnitReachingATeleportAppearsAtItsPair() {
		Game.Started();
		Unit scout = Game.UnitNamed("Scout");
		object ended = null;
		TeleportationManager.TeleportEndHandler handler = sender => ended = sender;
		TeleportationManager.OnEndTeleport += handler;
		try {
			// Entering the teleport at (2,0) takes moving input away until the 3.5 seconds have
			// passed.
			scout.Move(new Point(2, 0));
			Assert.False(InputManager.Instance.EnableMovingInput);
			Engine.Run(3.5f);
		} finally {
			TeleportationManager.OnEndTeleport -= handler;
		}
		// Scout lands at the pair's cell (4,2), stays selected, gets input back and the camera is
		// moved to it. The end event's sender is TeleportA, the side it entered from.
		Assert.True(scout.transform.position == new Vector3(4, 0, 2));
		Assert.Same(scout, MapManager.Instance.GetObjectByCellIndex(new Point(4, 2)));
		Assert.Same(scout, InputManager.Instance.SelectedUnit);
		Assert.True(InputManager.Instance.EnableMovingInput);
		Assert.Equal(4, Camera.main.transform.position.x);
		Assert.Equal(1, Achivement.Instance.teleport);
		Assert.Same(GameObject.Find("TeleportA").GetComponent<TeleportationManager>(), ended);
	}

	[Fact]
	public void ATeleportRefusesABusyDestinationAndFlagCarriers() {
		Game.Mission1();
		// The Enemy is placed on TeleportB's cell by its transform, and after 0.2 seconds that
		// side's marker is off.
		Game.UnitNamed("Enemy").transform.position = new Vector3(4, 0, 2);
		Engine.Run(0.2f);
		Assert.False(GameObject.Find("TeleportB").GetComponent<TeleportationManager>().teleportSides.activeSelf);
		Unit scout = Game.UnitNamed("Scout"), ranger = Game.UnitNamed("Ranger");
		// Into a busy teleport the move is refused with a message, and input stays enabled.
		Assert.Contains("Scout: The teleport is busy", Game.Output(() => scout.Move(new Point(2, 0))));
		Assert.True(InputManager.Instance.EnableMovingInput);

		scout.Move(new Point(3, 0));
		Game.UnitNamed("Enemy").Move(new Point(5, 5));
		// A flag carrier stepping onto the freed teleport is not moved and still stands on (2,0)
		// after 3.5 seconds.
		ranger.CaptureFlag = new GameObject("Flag");
		ranger.Move(new Point(2, 0));
		Engine.Run(3.5f);
		Assert.Equal(new Point(2, 0), ranger.MapPosition);
	}

	[Fact]
	public void TheTipIconOpensTipsThatWrapAndClosingGivesInputBack() {
		Game.Started();
		Assert.Equal("2", GameObject.Find("TipCount").GetComponent<UILabel>().text);
		Game.Press("TipIcon");
		ToolTipWindow window = ToolTipWindow.Instance;
		// The icon opens the first of 2 tips, which has a picture and a 450-wide text, and input
		// is disabled.
		Assert.Equal(new[] { "TELEPORTERS", "1/2", "Next" }, new[] { window.TitleText.text, window.TipCountText.text, window.NextText.text });
		Assert.True(window.PictureParent.activeSelf);
		Assert.Equal(450, window.Text.width);
		Assert.False(InputManager.Instance.EnableMovingInput);

		// From tip 1, Previous wraps to 2/2, which has no picture, and Next wraps back to 1/2. The
		// window is read again after each press.
		Game.Press("ButtonPrevious");
		window = ToolTipWindow.Instance;
		Assert.Equal(new[] { "Reach the marked point with any of your units.", "2/2" }, new[] { window.Text.text, window.TipCountText.text });
		Assert.False(window.PictureParent.activeSelf);
		Game.Press("ButtonNext");
		Assert.Equal("1/2", ToolTipWindow.Instance.TipCountText.text);

		bool closed = false;
		ToolTipWindow.Instance.OnClose += () => closed = true;
		// Closing raises OnClose, clears the instance and gives input back.
		Game.Press("ButtonClose");
		Assert.True(closed && ToolTipWindow.Instance == null && InputManager.Instance.EnableMovingInput);
	}

	[Fact]
	public void OneTipHidesNextAndPreviousAndNoTipsDisableTheController() {
		Mission mission = Game.Mission1();
		// With a single tip, Next and Previous are hidden, and with none at all the controller's
		// object is deactivated.
		mission.ToolTips = new[] { mission.ToolTips[1] };
		Engine.Frame();
		Game.Press("TipIcon");
		Assert.False(ToolTipWindow.Instance.ButtonNext.gameObject.activeSelf || ToolTipWindow.Instance.ButtonPrevious.gameObject.activeSelf);
		Game.Mission1().ToolTips = new ToolTip[0];
		Engine.Frame();
		Assert.False(ToolTipsController.Instance.gameObject.activeSelf);
	}
}
