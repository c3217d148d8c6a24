// The host's part of the scenes: what Unity would load from the project's prefabs and scene files.
using UnityEngine;
using me.load.unity;
using me.load.unity.cosmo;
using me.load.unity.cosmo.achivements;

public static class Scenes {
	/// <summary>Builds the prefabs and registers the scenes StartScene and mission1.</summary>
	public static void Register() {
		// Each Engine.Prefab call gets a builder of the prefab's root; the returned objects are
		// wired into the menu's prefab fields below.
		GameObject settings = Engine.Prefab(() => Add<GameSettings>("GameSettings").gameObject);
		GameObject music = Engine.Prefab(() => Obj("Music"));
		GameObject levelLoader = Engine.Prefab(() => Obj("LevelLoader"));
		GameObject notifications = Engine.Prefab(() => Add<LocalNotificationManager>("LocalNotifications").gameObject);
		// The library prefab also carries the achievement prefab, a test-build Versions object and
		// the two objective markers.
		GameObject library = Engine.Prefab(() => {
			PrefabsLibrary lib = Add<PrefabsLibrary>("PrefabsLibrary");
			lib.AchivePrefab = Add<Achivement>("Achivement").gameObject;
			Versions versions = Add<Versions>("Versions");
			versions.TestVesrion = true;
			versions.appMarketURL = "market://details?id=game";
			lib.Versions = versions.gameObject;
			lib.fxDestination = Obj("FxDestination");
			lib.fxEnemyDestination = Obj("FxEnemyDestination");
			return lib.gameObject;
		});
		// The windows prefab holds the manager with its three window prefabs; the tooltip window
		// is built here from buttons, labels and a picture.
		GameObject windows = Engine.Prefab(() => {
			WindowsManager manager = Add<WindowsManager>("WindowsManager");
			manager.SettingsWindowPrefab = Add<BaseWindow>("SettingsWindow").gameObject;
			ResultScreen result = Add<ResultScreen>("ResultScreen");
			result.ResultText = Add<UILabel>("ResultText", result.gameObject);
			manager.ResultScreenPrefab = result.gameObject;
			ToolTipWindow tip = Add<ToolTipWindow>("ToolTipWindow");
			GameObject root = tip.gameObject;
			tip.ButtonClose = Button("ButtonClose", root);
			tip.ButtonNext = Button("ButtonNext", root);
			tip.ButtonPrevious = Button("ButtonPrevious", root);
			tip.TitleText = Add<UILabel>("TitleText", root);
			tip.Text = Add<UILabel>("Text", root);
			tip.TipCountText = Add<UILabel>("TipCountText", root);
			// The next and previous labels sit under their buttons, not under the window root.
			tip.NextText = Add<UILabel>("NextText", tip.ButtonNext.gameObject);
			tip.PreviousText = Add<UILabel>("PreviousText", tip.ButtonPrevious.gameObject);
			tip.PictureParent = Obj("PictureParent", root);
			// The picture holder starts inactive.
			tip.PictureParent.SetActive(false);
			tip.Picture = Add<UITexture>("Picture", tip.PictureParent);
			tip.Picture.material = new Material(null);
			manager.ToolTipWindowPrefab = root;
			return manager.gameObject;
		});

		Engine.RegisterScene("StartScene", () => {
			Add<Camera>("Main Camera");
			StartScene menu = Add<StartScene>("StartScene");
			GameObject root = menu.gameObject;
			menu.settingsPrefab = settings;
			menu.MusicPrefab = music;
			menu.LevelLoaderPrefab = levelLoader;
			menu.prefabsLibraryPrefab = library;
			// Taken from the library's component, so the menu and the library refer to the same
			// achievement object.
			menu.AchivePrefab = library.GetComponent<PrefabsLibrary>().AchivePrefab;
			menu.LocalNotificationPrefab = notifications;
			menu.WindowsManagerPrefab = windows;
			menu.parent = root;
			menu.LeftObj = Obj("LeftObj", root);
			menu.RightObj = Obj("RightObj", root);
			menu.achivementList = Obj("AchivementList", root);
			menu.settings = Obj("SettingsRoot", root);
			menu.parentOptions = Obj("Options", root);
			menu.Play = Button("Play", menu.LeftObj);
			menu.PlayLabel = Add<UILabel>("PlayLabel", menu.Play.gameObject);
			menu.Continue = Button("Continue", menu.LeftObj);
			menu.ContinueLabel = Add<UILabel>("ContinueLabel", menu.Continue.gameObject);
			menu.Achivements = Button("Achivements", menu.LeftObj);
			menu.AchivementsLabel = Add<UILabel>("AchivementsLabel", menu.Achivements.gameObject);
			menu.Leaderboard = Button("Leaderboard", menu.RightObj);
			menu.LeaderboardLabel = Add<UILabel>("LeaderboardLabel", menu.Leaderboard.gameObject);
			// The collider that Button adds is switched off here.
			menu.Leaderboard.collider.enabled = false;
			menu.Settings = Button("Settings", menu.RightObj);
			menu.SettingsLabel = Add<UILabel>("SettingsLabel", menu.Settings.gameObject);
			menu.BuyButton = Button("Buy", menu.RightObj);
			menu.BuyLabel = Add<UILabel>("BuyLabel", menu.BuyButton.gameObject);
			// The buy button starts hidden, as does the loading root below.
			menu.BuyButton.gameObject.SetActive(false);
			menu.DeletAllUpgrades = Button("DeleteUpgrades", root);
			menu.DeleteAllStars = Button("DeleteStars", root);
			menu.GivedMoney = Button("GiveMoney", root);
			menu.GiveAllStart = Button("GiveStars", root);
			menu.LoadingRoot = Obj("LoadingRoot", root);
			menu.LoadingText = Add<UILabel>("LoadingText", menu.LoadingRoot);
			menu.LoadingRoot.SetActive(false);
		});

		// mission1 has a 6 by 6 grid, two user units, two computer units, one reach objective, a
		// linked teleporter pair and a door button.
		Engine.RegisterScene("mission1", () => {
			Camera camera = Add<Camera>("Main Camera");
			camera.transform.position = new Vector3(3, 10, 3);
			MapManager map = Add<MapManager>("Map");
			// Tile i gets X = i % 6 and Y = i / 6; for i = 13 that is cell (1, 2) at (1, 0, 2),
			// which MapManager, with its default CellSize of 1, maps back to the same cell.
			for (int i = 0; i < 36; i++) {
				Tile tile = Add<Tile>("Tile", map.gameObject);
				tile.X = i % 6;
				tile.Y = i / 6;
				tile.transform.position = new Vector3(tile.X, 0, tile.Y);
			}
			SceneManager sides = Add<SceneManager>("SceneManager");
			// factions[0] is the user's side and factions[1] the computer's, matching the int
			// value of Faction.
			sides.factions[0].Units.Add(UnitAt("Scout", Faction.User, 0, 0));
			sides.factions[0].Units.Add(UnitAt("Ranger", Faction.User, 1, 0));
			Unit enemy = UnitAt("Enemy", Faction.Comp, 5, 5);
			// With Damage 10 against the default Health of 10, one enemy shot brings a full-health
			// unit to 0, which IsDead counts as dead.
			enemy.Damage = 10;
			sides.factions[1].Units.Add(enemy);
			Unit transport = UnitAt("Transport", Faction.Comp, 4, 5);
			// Making it a Transport lets IsAnyTransportAlive find it.
			transport.unitType = UnitClassType.Transport;
			sides.factions[1].Units.Add(transport);

			Mission mission = Add<Mission>("Mission");
			mission.gameObject.AddComponent<AIManager>();
			mission.Id = 1;
			mission.missionName = "mission1";
			// Only the first tip carries a 1 by 1 picture.
			mission.ToolTips = new ToolTip[] {
				new ToolTip { TitleTextId = "Mission1Tip1Title", TextId = "Mission1Tip1Text", Picture = new Texture2D(1, 1) },
				new ToolTip { TitleTextId = "Mission1Tip2Title", TextId = "Mission1Tip2Text" }
			};
			MissionObjective reach = new MissionObjective { missionObjectiveType = MissionObjectiveTypes.ReachPoint };
			// The point sits at (5, 0, 3), that is, cell (5, 3).
			reach.points = new GameObject[] { Obj("ReachPoint", null, 5, 3) };
			mission.missionObjectives = new MissionObjective[] { reach };

			// A at (2, 0) and B at (4, 2) each point to the other as secondTeleport.
			TeleportationManager a = Teleporter("TeleportA", 2, 0), b = Teleporter("TeleportB", 4, 2);
			a.secondTeleport = b.gameObject;
			b.secondTeleport = a.gameObject;
			// The button keeps the default tileType, Door; BaseActiveTile.Start finds its cell (0,
			// 2) and registers it with Mission.
			Obj("DoorButton", null, 0, 2).AddComponent<ActiveButton>();

			GameObject gui = Obj("GUI");
			ToolTipsController tips = Add<ToolTipsController>("ToolTips", gui);
			tips.ToolTip = Button("TipIcon", tips.gameObject).gameObject;
			tips.ToolTipCount = Add<UILabel>("TipCount", tips.gameObject);
			Add<InputManager>("InputManager").camera_ = camera;
			Add<CameraManager>("CameraManager");
			Add<UIController>("UIController");
			// The GUI camera is made under the GUI object and handed to UIMenuButtons.
			Add<UIMenuButtons>("UIMenuButtons").GUICamera = Add<Camera>("GUI Camera", gui);
		});
	}

	/// <summary>
	/// The position is set after parenting and is in world space, so the object lands at (x, 0, z)
	/// whatever its parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = (parent == null ? null : parent.transform);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>
	/// Makes a named object and returns the component of type T added to it.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>Menu buttons carry param -1, as the game's own do.</summary>
	static UIButtonClick Button(string name, GameObject parent) {
		UIButtonClick button = Add<UIButtonClick>(name, parent);
		button.param = -1;
		// Every button also gets a sprite and a collider.
		button.gameObject.AddComponent<UISprite>();
		button.gameObject.AddComponent<Collider>();
		return button;
	}

	static Unit UnitAt(string name, Faction side, int x, int z) {
		// BaseUnit.Start later reads this position to register the unit in its cell with
		// MapManager.
		Unit unit = Obj(name, null, x, z).AddComponent<Unit>();
		unit.factionId = side;
		return unit;
	}

	static TeleportationManager Teleporter(string name, int x, int z) {
		TeleportationManager teleport = Obj(name, null, x, z).AddComponent<TeleportationManager>();
		// The sphere is a child particle system with a duration of 2; the Sides object is a child
		// at the same x and z.
		teleport.teleportationSphere = Add<ParticleSystem>(name + "Sphere", teleport.gameObject);
		teleport.teleportationSphere.duration = 2;
		teleport.teleportSides = Obj(name + "Sides", teleport.gameObject, x, z);
		return teleport;
	}
}
