/*
 * Checks interface components and helpers in isolation. Each test builds a fresh component through
 * Make, which resets the engine and fixes a 1280 by 720 screen. It then drives the component with
 * SendMessage calls, frames or simulated seconds and asserts on scales, event counts, sound
 * output, camera rectangles, formatted strings, GUI positions, flight timing and gizmo colours.
 */
using UnityEngine;
using me.load.unity;
using me.load.unity.cosmo;
using me.load.unity.iTweens;
using Xunit;

/// <summary>The interface parts and helpers, each on an object of its own.</summary>
public class PartsTests {
	static T Make<T>() where T : Component {
		Engine.Reset();
		// The GUI position checks below rely on this screen size, for example 128 / 1280 = 0.1.
		Screen.width = 1280;
		Screen.height = 720;
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void AButtonShrinksOnPressGrowsBackOnReleaseAndThenRaisesItsEvents() {
		UIButtonClick button = Make<UIButtonClick>();
		// On press, param is copied into the static difficultyLevel, while the later param of -1
		// leaves it at 2.
		button.param = 2;
		int downs = 0, ups = 0;
		button.OnMouseDownClick += () => downs++;
		button.AddCallback(() => ups++);
		Engine.Frame();
		// Pressing animates the scale down to 0.88, and OnMouseDownClick fires only when that
		// finishes, between 0.1 and 0.25 seconds. Releasing scales back to 1 and then runs the
		// callbacks.
		button.gameObject.SendMessage("OnPress", true);
		Assert.Equal(2, UIButtonClick.difficultyLevel);
		Engine.Run(0.1f);
		Assert.Equal(0, downs);
		Engine.Run(0.15f);
		Assert.Equal(new[] { 0.88f, 1 }, new[] { button.transform.localScale.x, downs });
		button.gameObject.SendMessage("OnPress", false);
		Engine.Run(0.1f);
		Assert.Equal(0, ups);
		Engine.Run(0.15f);
		Assert.Equal(new[] { 1f, 1 }, new[] { button.transform.localScale.x, ups });

		// Without scaling, press and release raise their events at once, so the counts reach 2
		// with no time passing.
		button.isScaled = false;
		button.param = -1;
		button.gameObject.SendMessage("OnPress", true);
		button.gameObject.SendMessage("OnPress", false);
		Assert.Equal(new[] { 2, 2, 2 }, new[] { downs, ups, UIButtonClick.difficultyLevel });
	}

	[Fact]
	public void AButtonSoundPlaysOnItsTriggerOnlyAtTheSharedVolume() {
		UIButtonSound sound = Make<UIButtonSound>();
		// With the OnRelease trigger, pressing is silent, releasing plays, and the sound's volume
		// follows the static volumeAll.
		sound.trigger = UIButtonSound.Trigger.OnRelease;
		UIButtonSound.volumeAll = 0.5f;
		Assert.Empty(Game.Output(() => sound.gameObject.SendMessage("OnPress", true)));
		Assert.NotEmpty(Game.Output(() => sound.gameObject.SendMessage("OnPress", false)));
		Assert.Equal(0.5f, sound.volume);
		// With the OnMouseOut trigger, only hover-out plays, here at volume 0, and a disabled
		// component plays nothing.
		sound.trigger = UIButtonSound.Trigger.OnMouseOut;
		UIButtonSound.volumeAll = 0f;
		Assert.Empty(Game.Output(() => sound.gameObject.SendMessage("OnHover", true)));
		Assert.Contains("at volume 0,", Game.Output(() => sound.gameObject.SendMessage("OnHover", false)));
		sound.enabled = false;
		Assert.Empty(Game.Output(() => sound.gameObject.SendMessage("OnHover", false)));
	}

	[Fact]
	public void AViewportFollowsItsCorners() {
		Camera main = Make<Camera>();
		UIViewport viewport = new GameObject("Viewport").AddComponent<UIViewport>();
		Camera camera = viewport.gameObject.AddComponent<Camera>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(0, 5, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		// The x of 8.8889 equals 5 × 1280 / 720, and the Near comparer absorbs its rounding.
		viewport.bottomRight.position = new Vector3(8.8889f, 0, 0);
		Engine.Frame();
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.orthographicSize }, new Near());
	}

	[Fact]
	public void ATiledSpriteReportsTiled() {
		Assert.Equal(UISprite.Type.Tiled, Make<UITiledSprite>().type);
	}

	[Fact]
	public void UtilsMakeEachSingletonOncePlaceGUIAndFormat() {
		Make<Camera>();
		GameObject prefab = Engine.Prefab(() => new GameObject("Prefab"));
		Assert.Equal("One", Utils.createSingleton("One", prefab).name);
		Assert.Null(Utils.createSingleton("Two", prefab));
		// 3725 seconds is 1 h 2 min 5 s. 90000 seconds is 25 h, shown as "01" hours.
		Assert.Equal(new[] { "01:02:05", "01:00:00" }, new[] { Utils.TimeToString(3725), Utils.TimeToString(90000) });
		// Series 0 gives "I" and 3 gives "IV", while 4 is out of range and gives an empty string.
		Assert.Equal(new[] { "I", "IV", "" }, new[] { Utils.GetUnitSeries(0), Utils.GetUnitSeries(3), Utils.GetUnitSeries(4) });

		GUIText text = new GameObject("Text").AddComponent<GUIText>();
		text.pixelOffset = new Vector2(128, 72);
		// The offset of (128,72) on a 1280 by 720 screen is 0.1 of each side, which becomes 0.2
		// with a factor of 2, is moved into the position and is then zeroed.
		Utils.CorrectGUITextPosition(text, Vector3.zero, 2, 2);
		Assert.True(text.transform.position == new Vector3(0.2f, 0.2f, 0) && text.transform.localScale == new Vector3(1, 2, 2));
		Assert.Equal(0f, text.pixelOffset.x + text.pixelOffset.y);
		GUITexture texture = new GameObject("Texture").AddComponent<GUITexture>();
		texture.pixelInset = new Rect(128, 36, 10, 10);
		// The inset origin of (128,36) becomes the position (0.1, 0.05), and the inset keeps only
		// its 10 by 10 size.
		Utils.CorrectGUITexturePosition(texture, Vector3.zero, 1);
		Assert.True(texture.transform.position == new Vector3(0.1f, 0.05f, 0) && texture.pixelInset == new Rect(0, 0, 10, 10));

		GameObject root = new GameObject("Root"), child = new GameObject("Child");
		child.transform.parent = root.transform;
		Renderer renderer = child.AddComponent<Renderer>();
		// The renderer is found on the child, since the root has none.
		Assert.Same(renderer, Utils.GetRendererRecursively(root.transform));
	}

	[Fact]
	public void APathGeneratorFliesToTheTargetInOnePointTwoSeconds() {
		PathGenerator rocket = Make<PathGenerator>();
		// targetPos is static on BaseUnit, and the flight ends between 1.1 and 1.3 seconds,
		// exactly on it.
		BaseUnit.targetPos = new Vector3(10, 0, 0);
		rocket.pointCountRange = new Vector2(2, 4);
		rocket.pointDeviationRange = rocket.heightRange = new Vector2(1, 3);
		rocket.pathLengthRange = new Vector2(5, 6);
		bool ended = false;
		rocket.OnEndMove += () => ended = true;
		Engine.Run(1.1f);
		Assert.False(ended);
		Engine.Run(0.2f);
		Assert.True(ended && rocket.transform.position == BaseUnit.targetPos);
	}

	[Fact]
	public void ATileTakesItsCellAndColoursItsGizmoByType() {
		Tile tile = Make<Tile>();
		tile.X = 3;
		tile.Y = 4;
		Assert.Equal(new Point(3, 4), tile.MapPosition);
		// Gizmo colours are set only while isDebug is on, and finally turns it off even if an
		// assertion throws.
		tile.isDebug = true;
		try {
			tile.tileType = TileType.Unpassable;
			tile.gameObject.SendMessage("OnDrawGizmos");
			Assert.Equal(Color.magenta, Gizmos.color);
			tile.tileType = TileType.Flyable;
			tile.gameObject.SendMessage("OnDrawGizmos");
			Assert.Equal(Color.cyan, Gizmos.color);
		} finally {
			tile.isDebug = false;
		}
	}

	/// <summary>
	/// Equal within 0.001. GetHashCode returns 0 so that values treated as equal also hash alike.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.001f; }
		public int GetHashCode(float value) { return 0; }
	}
}
