// Stand-in for the Unity engine: the part the engine plays, its loop and its scenes. These calls are
// the stand-in's own, for the host (example/) and the tests; the game's scripts never call them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static float DeltaTime = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building, loading;
		internal static int frame;
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>The live objects of the scene, in the order they were made.</summary>
		public static GameObject[] Objects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action builder) { s_Scenes[name] = builder; }

		/// <summary>Builds an asset: outside the scene, never awake or updated; Instantiate makes live copies.</summary>
		public static GameObject Prefab(Func<GameObject> builder) {
			building = true;
			try { return builder(); } finally { building = false; }
		}

		internal static void LoadLevel(string name) {
			foreach (GameObject go in objects.ToArray()) {
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.kept) Object.Destroy(go);
			}
			Application.loadedLevelName = name;
			Action builder;
			loading = true;
			try {
				if (s_Scenes.TryGetValue(name, out builder)) builder();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		/// <summary>Runs Awake once on each component of an active object and its children.</summary>
		internal static void Awaken(GameObject go) {
			if (go.asset || loading || !go.activeInHierarchy) return;
			foreach (Component component in go.components.ToArray()) {
				if (component.awoken || component.destroyed) continue;
				component.awoken = true;
				Call(component, "Awake");
			}
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		/// <summary>One frame: Start before a behaviour's first Update, then Update, coroutines, LateUpdate.</summary>
		public static void Frame() {
			frame++;
			Time.deltaTime = DeltaTime;
			Time.time += DeltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component component in go.components) {
					if (component is MonoBehaviour) live.Add((MonoBehaviour)component);
				}
			}
			foreach (MonoBehaviour b in live) {
				if (!Runs(b) || b.started) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "Update");
			foreach (MonoBehaviour b in live) if (!b.destroyed && b.gameObject.activeInHierarchy) b.RunCoroutines();
			foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "LateUpdate");
		}

		public static void Run(float seconds) {
			for (float t = DeltaTime / 2; t < seconds; t += DeltaTime) Frame();
		}

		/// <summary>Destroys everything, kept objects too, and clears time and PlayerPrefs.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			PlayerPrefs.prefs.Clear();
			Time.time = 0;
			frame = 0;
		}

		static bool Runs(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;
		}

		/// <summary>Calls a method by name, public or not; as in Unity, an exception is logged and the frame goes on.</summary>
		internal static void Call(Component target, string name, params object[] args) {
			Type type = target.GetType();
			string key = type.FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!s_Methods.TryGetValue(key, out method)) {
				for (Type t = type; method == null && t != typeof(Component); t = t.BaseType) {
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, Array.ConvertAll(args, a => a.GetType()), null);
				}
				s_Methods[key] = method;
			}
			if (method == null) return;
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}
}
