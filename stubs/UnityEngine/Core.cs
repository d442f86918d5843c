// A plain stand-in for the Unity engine, not the engine: objects, components, the transform hierarchy
// and behaviours with their coroutines, as the game's scripts call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int count;
		readonly int id = ++count;
		internal bool destroyed;
		public string name;

		public int GetInstanceID () => id;
		// Tests false once destroyed, and equals null then, as in the engine.
		public static implicit operator bool (Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => ReferenceEquals(this, o);
		public override int GetHashCode () => id;

		/// <summary>
		/// Only a GameObject is queued for destruction here, so passing a component does nothing,
		/// while Unity removes that component.
		/// </summary>
		public static void Destroy (Object o, float t = 0) {
			if (o is GameObject g) Engine.destroys.Add((g, Engine.now + t));
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}

		// Clones the object with its children and components; fields that pointed inside the original
		// point at the clones.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var clones = new Dictionary<Object, Object>();
			GameObject clone = source.Clone(null, clones);
			clone.name += "(Clone)";
			foreach (Component c in clones.Values.OfType<Component>()) {
				if (!(c is Transform)) c.Remap(clones);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awake();
			return clones[original];
		}

		// Host side: the components of type T on active objects, in the order the objects were made.
		public static T[] FindObjectsOfType<T> () => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		// Host side: a prefab lies outside the running level until it is instantiated.
		public bool prefab;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !prefab && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag and sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool a) { active = a; }
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Awake is queued for the next Engine.Awake rather than run at once as in Unity, so fields
		/// set right after AddComponent are already in place when Awake runs.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) Engine.awake.Add(b);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		/// <summary>
		/// A message that no script handles is dropped silently here, whereas Unity's SendMessage
		/// logs an error by default when nothing receives it.
		/// </summary>
		public void SendMessage (string message) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, message);
		}

		internal GameObject Clone (Transform parent, Dictionary<Object, Object> clones) {
			var g = new GameObject(name) { tag = tag, layer = layer, active = active };
			clones[this] = g;
			clones[transform] = g.transform;
			g.transform.Attach(parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.yaw = transform.yaw;
			foreach (Component c in components.Skip(1)) {
				Component k = c.Copy(g);
				clones[c] = k;
				g.components.Add(k);
				if (k is MonoBehaviour b) Engine.awake.Add(b);
			}
			foreach (Transform child in transform) child.gameObject.Clone(g.transform, clones);
			return g;
		}

		internal void Kill () {
			if (destroyed) return;
			// No OnDestroy is sent to the scripts here, unlike Unity.
			foreach (Transform child in transform) child.gameObject.Kill();
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			transform.Attach(null);
			Engine.scene.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T> () => gameObject.GetComponent<T>();

		internal Component Copy (GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}

		internal void Remap (Dictionary<Object, Object> clones) {
			for (System.Type t = GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(this);
					if (v is Object o && clones.TryGetValue(o, out Object n)) {
						f.SetValue(this, n);
					} else if (v is Object[] a) {
						a = (Object[])a.Clone();
						for (int i = 0; i < a.Length; i++) {
							if (a[i] is Object e && clones.TryGetValue(e, out n)) a[i] = n;
						}
						f.SetValue(this, a);
					}
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		internal float yaw;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get => up;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach (Transform t) {
			up?.children.Remove(this);
			up = t;
			t?.children.Add(this);
		}

		public Vector3 position {
			get => up ? up.TransformPoint(localPosition) : localPosition;
			set { localPosition = up ? up.InverseTransformPoint(value) : value; }
		}

		/// <summary>
		/// Only a yaw in degrees is kept, in the y field, whereas Unity's Quaternion.y is a
		/// component of a unit quaternion.
		/// </summary>
		public Quaternion rotation {
			get => new Quaternion { y = yaw + (up ? up.rotation.y : 0) };
			set { yaw = value.y - (up ? up.rotation.y : 0); }
		}

		internal Vector3 lossyScale => up ? Vector3.Scale(up.lossyScale, localScale) : localScale;
		public Vector3 forward => Vector3.Turn(rotation.y, new Vector3(0, 0, 1));
		public int childCount => children.Count;
		public Transform GetChild (int i) => children[i];
		public IEnumerator GetEnumerator () => children.ToArray().GetEnumerator();

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 l = localPosition + Vector3.Turn(yaw, Vector3.Scale(localScale, p));
			return up ? up.TransformPoint(l) : l;
		}

		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 l = Vector3.Turn(-yaw, (up ? up.InverseTransformPoint(p) : p) - localPosition);
			return new Vector3(l.x / localScale.x, l.y / localScale.y, l.z / localScale.z);
		}

		public void Translate (Vector3 v) { position += Vector3.Turn(rotation.y, v); }
		public void Rotate (Vector3 euler) { yaw += euler.y; }

		public void LookAt (Vector3 target) {
			Vector3 d = target - position;
			rotation = new Quaternion { y = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI) };
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs the instance method of that name up to its first yield.
		public void StartCoroutine (string method) {
			var routine = new Engine.Routine { owner = this, steps = (IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes).Invoke(this, null) };
			if (routine.Step()) Engine.routines.Add(routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
