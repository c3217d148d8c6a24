// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours.
// Only what the game's scripts call; Engine.cs plays the engine's loop and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b) {
			if ((object)b == null) return (object)a == null || a.destroyed;
			if ((object)a == null) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction is immediate here and OnDestroy is never called; Unity defers it to the end
		/// of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				go.DestroyTree();
			} else {
				obj.destroyed = true;
				Component component = obj as Component;
				if (component != null) component.gameObject.components.Remove(component);
			}
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		/// <summary>
		/// Only public fields without NonSerialized are copied here; Unity also copies private
		/// fields marked SerializeField.
		/// </summary>
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
						if ((field.Attributes & FieldAttributes.NotSerialized) == 0) field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
					}
				}
			}
			copy.name = original.name + "(Clone)";
			Engine.Awaken(copy);
			return copy;
		}

		/// <summary>
		/// The rotation argument is ignored; Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components) {
				if (component is Transform) continue;
				Component copy = go.Attach(component.GetType());
				copies[component] = copy;
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, copies);
			return go;
		}

		/// <summary>References into the copied hierarchy point at the copies; others stay.</summary>
		static object Remap(object value, Dictionary<Object, Object> copies) {
			Object obj = value as Object;
			Object copy;
			if (obj != null) return copies.TryGetValue(obj, out copy) ? copy : obj;
			Object[] array = value as Object[];
			if (array == null) return value;
			array = (Object[])array.Clone();
			for (int i = 0; i < array.Length; i++) array[i] = (Object)Remap(array[i], copies);
			return array;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, asset, kept;

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			asset = Engine.building;
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			if (value) Engine.Awaken(this);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) return (T)component;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Attach(typeof(T));
			Engine.Awaken(this);
			return component;
		}

		internal Component Attach(Type type) {
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Calls the named method, public or not, on every component of the object.</summary>
		public void SendMessage(string methodName, params object[] args) {
			// A method that no component has is skipped silently; Unity's default SendMessage logs
			// an error when there is no receiver.
			foreach (Component component in components.ToArray()) Engine.Call(component, methodName, args);
		}

		internal void DestroyTree() {
			foreach (Transform child in transform) child.gameObject.DestroyTree();
			destroyed = true;
			components.ForEach(component => component.destroyed = true);
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable {
		Transform m_Parent;
		List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent {
			get { return m_Parent; }
			set {
				Vector3 world = position;
				if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Routine {
			public IEnumerator body;
			public float until;
			public int frame;
		}

		List<Routine> m_Routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { body = routine };
			m_Routines.Add(r);
			Step(r);
		}

		/// <summary>Stops only the coroutine started with this same enumerator object.</summary>
		public void StopCoroutine(IEnumerator routine) {
			m_Routines.RemoveAll(r => r.body == routine);
		}

		internal void RunCoroutines() {
			foreach (Routine r in m_Routines.ToArray()) {
				if (Engine.frame > r.frame && Time.time >= r.until - 0.0001f) Step(r);
			}
		}

		void Step(Routine r) {
			if (!r.body.MoveNext()) {
				m_Routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Engine.frame;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
