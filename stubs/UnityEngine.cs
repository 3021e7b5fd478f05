// Stand-in for the Unity 4 engine's scripting types, not the engine: only the types and members that
// the scripts in src/ call, written from those calls. Art and sound are names without content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float this[int index] {
			get { return index == 0 ? x : index == 1 ? y : z; }
			set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 from, Vector3 to, float t) {
			t = Math.Max(0, Math.Min(1, t));
			return from + (to - from) * t;
		}

		static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		internal static Vector3 Turn (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		public override string ToString () { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			Vector3 u = axis * (float)(Math.Sin(half) / length);
			return new Quaternion(u.x, u.y, u.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y, as the engine orders them.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public Vector3 eulerAngles {
			get {
				double ax = Math.Asin(Math.Max(-1, Math.Min(1, -2 * (y * z - w * x))));
				double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.Turn(q, v); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString () { return x.ToString("0.#") + "," + y.ToString("0.#") + "," + width.ToString("0.#") + "," + height.ToString("0.#"); }
	}

	public enum Space { Self }
	public enum ScaleMode { StretchToFill }
	public enum KeyCode { Escape, RightArrow, DownArrow }
	public enum TouchPhase { Began, Stationary, Ended }
	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum AudioVelocityUpdateMode { Fixed }
	public enum AudioRolloffMode { Linear }

	/// <summary>
	/// A destroyed object compares equal to null, as in the engine.
	/// </summary>
	public class Object
	{
		static int count;
		internal int id = ++count;
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return this == other as Object; }

		public override int GetHashCode () { return id; }

		/// <summary>
		/// Copies a prefab with its components and their field values into the scene.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only this object's own components are copied, one shallow field copy each. Unity's
			// Instantiate also copies the child objects.
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			foreach (Component c in prefab.components) {
				if (c is Transform)
					continue;
				Component part = (Component)c.MemberwiseClone();
				part.id = ++count;
				part.gameObject = copy;
				if (part is MonoBehaviour)
					((MonoBehaviour)part).started = false;
				copy.components.Add(part);
			}
			copy.transform.localScale = prefab.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			// The object reads as null at once in this stub. Unity destroys it only after the
			// current Update loop, and also destroys its children, which this stub leaves alone.
			obj.destroyed = true;
			GameObject o = obj as GameObject;
			if ((object)o != null) {
				foreach (Component c in o.components)
					c.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy {
			get { return active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T)
					return (T)c;
			}
			return null;
		}

		public Component GetComponent (string type) {
			foreach (Component c in components) {
				if (c.GetType().Name == type)
					return c;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent (string className) {
			// Only UnityEngine types in the stub's own assembly are found, so script class names
			// fail here. Unity's AddComponent(string) also takes script names.
			Component c = (Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + className));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Calls the method of that name on each script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			// An object with no script that has the method is passed over silently in this stub.
			// Unity by default logs an error when a message finds no receiver.
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour)
					Engine.Call(c, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			foreach (GameObject o in Engine.objects) {
				if (!o.destroyed && o.activeInHierarchy && o.name == name)
					return o;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(o => !o.destroyed && o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
	}

	/// <summary>
	/// Position, scale and rotation. A child keeps its offset to its parent.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 offset;

		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}

		public Vector3 position {
			// Only the parent's position is added here, and a child does not follow its parent's
			// rotation. Unity also turns and scales the local position by the parent's rotation
			// and scale.
			get { return (object)parentTransform == null ? offset : parentTransform.position + offset; }
			set { offset = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate (Vector3 eulerAngles, Space relativeTo) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine(this, routine); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 32 by 32 in this stub. Unity gives the image's real size.
		/// </summary>
		public int width = 32;
		public int height = 32;
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin
	{
		public GUIStyle button;
	}

	/// <summary>
	/// Keeps whether it plays and prints the clip it starts.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool ignoreListenerVolume;
		public float maxDistance;
		public float dopplerLevel;
		public AudioRolloffMode rolloffMode;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public bool isPlaying;

		public void Play () {
			// isPlaying stays true here until Stop. In Unity it turns false when a non-looping
			// clip ends.
			isPlaying = true;
			Console.WriteLine("play " + ((object)clip == null ? "(no clip)" : clip.name) + (AudioListener.volume == 0 && !ignoreListenerVolume ? " (muted)" : ""));
		}

		public void Stop () {
			isPlaying = false;
			Console.WriteLine("stop " + ((object)clip == null ? "(no clip)" : clip.name));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>
		/// Frames are 1/60 s, scaled.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f * timeScale; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static int targetFrameRate;

		public static void LoadLevel (string name) {
			Console.WriteLine("load " + name);
			Engine.pendingLevel = name;
		}

		/// <summary>
		/// Only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("open " + url); }
	}

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>
	/// Keys by the names the scripts use; one finger, which is also mouse button 0.
	/// </summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();
		internal static HashSet<string> up = new HashSet<string>();
		internal static bool touching;
		internal static Touch touch;

		static string Name (KeyCode key) { return key.ToString().Replace("Arrow", "").ToLower(); }

		public static bool GetKeyDown (string name) { return down.Contains(name); }
		public static bool GetKey (KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(Name(key)); }
		public static bool GetButtonDown (string buttonName) { return buttonName == "Jump" && down.Contains("space"); }

		/// <summary>
		/// The button number is ignored, so every button reads as the one touch. Unity tells the
		/// buttons apart.
		/// </summary>
		public static bool GetMouseButton (int button) { return touching && touch.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonUp (int button) { return touching && touch.phase == TouchPhase.Ended; }
		public static Vector3 mousePosition { get { return new Vector3(touch.position.x, touch.position.y, 0); } }

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch[] touches { get { return touching ? new Touch[] { touch } : new Touch[0]; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	/// <summary>
	/// Records what it draws. A button is pressed on the frame a touch ends inside it, and that
	/// release is used up, so no later button of the frame sees it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		internal static bool used;

		static void Draw (string what, Rect position) { Engine.drawn.Add(what + " " + position); }

		static string Named (Object o) { return (object)o == null ? "(none)" : o.name; }

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) {
			Draw("texture " + Named(image), position);
		}

		public static void Label (Rect position, Texture image) { Draw("label " + Named(image), position); }

		public static void Label (Rect position, string text, GUIStyle style) {
			Draw("label \"" + text + "\"" + ((object)style == null ? "" : " " + style.name), position);
		}

		public static bool Button (Rect position, Texture image) {
			Draw("button " + Named(image), position);
			return Pressed(position);
		}

		public static bool Button (Rect position, string text) { return Button(position, text, null); }

		public static bool Button (Rect position, string text, GUIStyle style) {
			Draw("button \"" + text + "\"" + ((object)style == null ? "" : " " + style.name), position);
			return Pressed(position);
		}

		static bool Pressed (Rect position) {
			Vector3 m = Input.mousePosition;
			if (used || !Input.GetMouseButtonUp(0) || !position.Contains(new Vector2(m.x, Screen.height - m.y)))
				return false;
			used = true;
			return true;
		}
	}

	/// <summary>
	/// Whole numbers by key, kept in a file: PLAYERPREFS names it, else playerprefs.txt here.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		internal static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static void Read () {
			if (values != null)
				return;
			values = new Dictionary<string, int>();
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] pair = line.Split('=');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static int GetInt (string key) {
			Read();
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Read();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			// The file is rewritten on every SetInt in this stub. Unity writes preferences on quit
			// or on PlayerPrefs.Save.
			File.WriteAllLines(file, lines);
		}
	}

	/// <summary>
	/// Returns what the start registered under a name, else null.
	/// </summary>
	public static class Resources
	{
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load (string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		public static Object Load (string path, Type systemTypeInstance) {
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max) { return numbers.Next(min, max); }
	}
}
