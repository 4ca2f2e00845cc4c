// Stand-in for the part of the Unity engine that the scripts call; Unity itself can't be had here.
// A plain scene and player loop: Engine.Run is the host's call that runs the game for some seconds.
// AndroidJavaObject stands in for the game's Android activity and its billing: it answers unpaid.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 LerpUnclamped (Vector3 a, Vector3 b, float t) {
			return new Vector3 (Mathf.LerpUnclamped (a.x, b.x, t), Mathf.LerpUnclamped (a.y, b.y, t), Mathf.LerpUnclamped (a.z, b.z, t));
		}
	}

	public static class Mathf
	{
		public static float LerpUnclamped (float a, float b, float t) { return a * (1 - t) + b * t; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92156863f, 0.015686275f, 1); } }
		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

#pragma warning disable 660, 661
	public class Object
	{
		static int ids;
		int id = ++ids;
		internal bool destroyed;
		public string name;

		public int GetInstanceID () { return id; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			return ReferenceEquals (a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		internal Object Copy () {
			Object o = (Object)MemberwiseClone ();
			o.id = ++ids;
			return o;
		}

		/// <summary>
		/// Only a GameObject can be copied here; Unity's Instantiate also accepts a component and
		/// returns that component on the copy.
		/// </summary>
		public static Object Instantiate (Object original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = ((GameObject)original).Copy (null, map);
			copy.name += "(Clone)";
			List<Component> made = map.Values.OfType<Component> ().ToList ();
			foreach (Component c in made)
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object n)) f.SetValue (c, n);
			foreach (Component c in made)
				if (c.gameObject.activeInHierarchy) c.Send ("Awake");
			return copy;
		}

		/// <summary>
		/// Destruction is immediate here: the object leaves the scene and compares equal to null at
		/// once, while Unity delays it until after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj == null) return;
			obj.destroyed = true;
			if (obj is GameObject g) {
				Engine.scene.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
				foreach (Transform t in g.transform.Cast<Transform> ().ToArray ()) Destroy (t.gameObject);
				g.transform.parent = null;
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
		}

		public static void Destroy (Object obj, float t) { Engine.later.Add ((obj, Engine.clock + t)); }

		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = Engine.scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
			Array array = Array.CreateInstance (type, found.Length);
			found.CopyTo (array, 0);
			return (Object[])array;
		}
	}
#pragma warning restore 660, 661

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, asset;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes: Unity would also send OnEnable or OnDisable, and Awake to
		/// components that missed it while inactive.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (!asset && activeInHierarchy) c.Send ("Awake");
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		internal Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

		/// <summary>
		/// A message that no component answers is ignored; Unity's default SendMessage logs an
		/// error when it finds no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) c.Send (methodName, value);
		}

		public static GameObject Find (string name) { return Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject (name) { active = active };
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.parent = parent;
			map[this] = go;
			foreach (Component c in components) go.components.Add ((Component)(map[c] = c.Clone (go)));
			foreach (Transform t in transform) t.gameObject.Copy (go.transform, map);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal virtual Component Clone (GameObject go) {
			Component c = (Component)Copy ();
			c.gameObject = go;
			return c;
		}

		internal MethodInfo Method (string name) {
			return GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal void Send (string method, object value = null) {
			MethodInfo m = Method (method);
			if (m != null) m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform up;
		List<Transform> children = new List<Transform> ();
		/// <summary>
		/// These are plain fields, so one axis can be set alone, as the tween classes do; in Unity
		/// they are properties that return copies.
		/// </summary>
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The local position and scale stay as they are; Unity's parent setter keeps the world
		/// position and adjusts the local values.
		/// </summary>
		public Transform parent {
			get { return up; }
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public Transform FindChild (string name) { return children.FirstOrDefault (t => t.gameObject.name == name); }
		public IEnumerator GetEnumerator () { return children.GetEnumerator (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool started;
		List<IEnumerator> routines = new List<IEnumerator> ();

		public void StartCoroutine (string methodName) {
			IEnumerator e = (IEnumerator)Method (methodName).Invoke (this, null);
			if (e.MoveNext ()) routines.Add (e);
		}

		internal override Component Clone (GameObject go) {
			MonoBehaviour m = (MonoBehaviour)base.Clone (go);
			m.started = false;
			m.routines = new List<IEnumerator> ();
			return m;
		}

		/// <summary>
		/// Start, Update and coroutines run per behaviour, one behaviour after another; Unity runs
		/// every Update in a frame before resuming any coroutine.
		/// </summary>
		internal void Tick () {
			IEnumerator[] running = routines.ToArray ();
			if (enabled) {
				if (!started) {
					started = true;
					Send ("Start");
				}
				Send ("Update");
			}
			foreach (IEnumerator e in running) {
				if (destroyed) return;
				if (e.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) continue;
				if (!e.MoveNext ()) routines.Remove (e);
			}
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class Camera : Behaviour
	{
		public float depth;
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// Only the flag is set and no sound is produced, unlike Unity.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		// Where Easy Save writes; a setting, so that a test can point it at a folder of its own.
		public static string persistentDataPath = Path.Combine (Path.GetTempPath (), "game-data");

		// The scene's content is the host's part: loading a scene here only clears the one before.
		public static void LoadLevel (string name) {
			// The load is complete at once here; in Unity it finishes on the next frame.
			foreach (GameObject g in Engine.scene.ToArray ()) Object.Destroy (g);
			loadedLevelName = name;
		}
	}

	// The prefab assets are not written: a prefab is built from the class of its name, each public
	// GameObject and component field filled as its asset would fill it. Unknown names are blank placeholders.
	public static class Resources
	{
		public static Object Load (string path) {
			GameObject go = Asset (path.Substring (path.LastIndexOf ('/') + 1));
			Type type = typeof (Resources).Assembly.GetType (go.name);
			if (type != null && type.IsSubclassOf (typeof (MonoBehaviour))) Fill (go.AddComponent (type));
			return go;
		}

		static GameObject Asset (string name) {
			GameObject go = new GameObject (name) { asset = true };
			Engine.scene.Remove (go);
			return go;
		}

		static void Fill (Component c) {
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.FieldType != typeof (GameObject) && !f.FieldType.IsSubclassOf (typeof (Component))) continue;
				Component own = null;
				for (Transform t = c.transform; t != null && own == null && f.FieldType != typeof (GameObject); t = t.parent)
					own = t.gameObject.GetComponent (f.FieldType);
				if (own != null) {
					f.SetValue (c, own);
					continue;
				}
				GameObject child = Asset (f.Name);
				child.transform.parent = c.transform;
				if (f.FieldType == typeof (GameObject)) {
					f.SetValue (c, child);
				} else {
					Component k = child.AddComponent (f.FieldType);
					f.SetValue (c, k);
					Fill (k);
				}
			}
		}
	}

	public class AndroidJavaObject
	{
		public static List<string> calls = new List<string> ();
		// The store answers unpaid; only a test's own call sets this.
		public static bool paid;

		public void Call (string methodName, params object[] args) {
			calls.Add (methodName + "(" + string.Join (",", args) + ")");
			if (methodName != "buy") return;
			GameObject shop = GameObject.Find ("shop");
			if (paid) shop.SendMessage ("dopayB");
			else shop.SendMessage ("docancen", "Payment cancelled");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new() { return new T (); }
	}

	public static class Engine
	{
		public const float frame = 0.02f;
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<(Object obj, float at)> later = new List<(Object, float)> ();
		internal static float clock;

		// Runs the game for some seconds, in frames of a fixed length.
		public static void Run (float seconds) {
			for (int n = (int)Math.Round (seconds / frame); n > 0; n--) {
				Time.unscaledDeltaTime = frame;
				Time.deltaTime = frame * Time.timeScale;
				clock += Time.deltaTime;
				foreach (GameObject g in scene.ToArray ())
					foreach (Component c in g.components.ToArray ())
						if (c is MonoBehaviour m && !m.destroyed && g.activeInHierarchy) m.Tick ();
				foreach ((Object obj, float at) l in later.ToArray ())
					if (l.at <= clock) {
						later.Remove (l);
						Object.Destroy (l.obj);
					}
			}
		}
	}
}
