// Stand-in for the Unity engine (UnityEngine): camera, screen, time, random numbers, PlayerPrefs,
// application, log, gizmos, resources, assets and the script attributes. There is no renderer, sound
// or editor here: what would be drawn or opened is printed or left out.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>The first active camera of the scene.</summary>
		public static Camera main {
			// Any active camera counts here, enabled or not and whatever its tag; Unity takes the
			// first enabled camera tagged MainCamera.
			get {
				foreach (GameObject go in Engine.objects) {
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && go.activeInHierarchy) return camera;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height); } }

		/// <summary>Orthographic, looking along z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			float vx = (p.x - c.x) / (2 * HalfWidth) + 0.5f;
			float vy = (p.y - c.y) / (2 * orthographicSize) + 0.5f;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static System.Random s_Random = new System.Random();

		/// <summary>Both bounds included.</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * (float)(s_Random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		/// <summary>The upper bound excluded.</summary>
		public static int Range(int min, int max) {
			return max <= min ? min : s_Random.Next(min, max);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.ContainsKey(key) ? (int)prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.ContainsKey(key) ? (string)prefs[key] : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The level loads at once and Awake runs before this returns; Unity finishes the load in a
		/// later frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: would open " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit: would quit"); }
	}

	public static class Debug {
		public static bool isDebugBuild;

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Editor drawing: only the colour is kept.</summary>
	public static class Gizmos {
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	/// <summary>Loads text assets from the Resources folder beside the build.</summary>
	public static class Resources {
		public static Object Load(string path) {
			// Only a .txt file becomes a TextAsset; Unity loads any asset type stored under a
			// Resources folder.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored; Unity creates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		/// <summary>
		/// The source is ignored; Unity copies its shader and properties.
		/// </summary>
		public Material(Material source) { }
	}

	public class AudioClip : Object { }

	public class Renderer : Component { }

	public class Collider : Component {
		public bool enabled = true;
	}

	public class ParticleSystem : Component {
		public float startDelay;
		public float duration = 5;
	}

	public class GUIText : Behaviour {
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class HideInInspector : Attribute { }
}
