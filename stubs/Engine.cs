// Stand-in for the Unity 4 engine player, not the engine: the frame loop that runs the scripts in src/
// (Start, physics, Update, coroutines, OnGUI, then a pending scene load), with input from the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Scene builders by name, registered by the start; Application.LoadLevel runs one of them.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// What the last frame's OnGUI drew, one line an item.
		/// </summary>
		public static List<string> drawn = new List<string>();

		public static string scene;

		public static bool quit;

		internal static string pendingLevel;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		static List<Routine> routines = new List<Routine>();

		static HashSet<long> contacts = new HashSet<long>();

		public static void Reset (int width, int height, bool android) {
			objects.Clear();
			routines.Clear();
			contacts.Clear();
			scenes.Clear();
			Resources.assets.Clear();
			quit = false;
			pendingLevel = null;
			Screen.width = width;
			Screen.height = height;
			Screen.showCursor = true;
			Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			PlayerPrefs.values = null;
			Input.held.Clear();
			Input.touching = false;
			Input.touch = new Touch();
		}

		/// <summary>
		/// Destroys every object and builds the named scene from the start.
		/// </summary>
		public static void Load (string name) {
			foreach (GameObject o in objects)
				Object.Destroy(o);
			objects.Clear();
			routines.Clear();
			contacts.Clear();
			drawn.Clear();
			scene = name;
			scenes[name]();
		}

		/// <summary>
		/// A key pressed (down) or released (up) on the next frame. Names as the scripts use them:
		/// "space", "a", "escape", "right", "down".
		/// </summary>
		public static void Key (string name, bool down) {
			if (down) {
				Input.held.Add(name);
				Input.down.Add(name);
			}
			else {
				Input.held.Remove(name);
				Input.up.Add(name);
			}
		}

		/// <summary>
		/// One finger at a screen point (y upward) for the next frame; it is mouse button 0 too.
		/// </summary>
		public static void Touch (float x, float y, TouchPhase phase) {
			Input.touching = true;
			Input.touch = new Touch { position = new Vector2(x, y), phase = phase };
		}

		public static void Frame () {
			GUI.used = false;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.enabled) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled)
					Call(b, "Update", null);
			}
			foreach (Routine r in routines.ToArray()) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 0)
					Resume(r);
			}
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled)
					Call(b, "OnGUI", null);
			}
			Input.down.Clear();
			Input.up.Clear();
			if (Input.touch.phase == TouchPhase.Ended)
				Input.touching = false;
			else if (Input.touch.phase == TouchPhase.Began)
				Input.touch.phase = TouchPhase.Stationary;
			objects.RemoveAll(o => o.destroyed);
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		/// <summary>
		/// The behaviours of the active objects, as the frame begins a phase.
		/// </summary>
		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in objects) {
				if (o.destroyed || !o.activeInHierarchy)
					continue;
				foreach (Component c in o.components) {
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		/// <summary>
		/// Calls a script's method by name, as the engine does its messages. An exception is printed
		/// and the frame goes on.
		/// </summary>
		internal static void Call (Component c, string method, object value) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || c.destroyed)
				return;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e) {
				Console.WriteLine("error in " + c.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Resume(r);
		}

		static void Resume (Routine r) {
			if (r.owner.destroyed || !r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
		}

		/// <summary>
		/// Physics: gravity and velocity move each rigidbody that is not kinematic, its own collider
		/// pushes it back out of the others, and colliders that begin to touch get OnCollisionEnter.
		/// A collider is a box of its object's localScale at its position.
		/// </summary>
		static void Step (float dt) {
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject o in objects) {
				Collider c = o.collider;
				if (!o.destroyed && o.activeInHierarchy && c != null && c.enabled)
					colliders.Add(c);
			}
			foreach (GameObject o in objects.ToArray()) {
				Rigidbody body = o.rigidbody;
				if (o.destroyed || !o.activeInHierarchy || body == null || body.isKinematic)
					continue;
				if (body.useGravity)
					body.velocity = body.velocity + Physics.gravity * dt;
				o.transform.position = o.transform.position + body.velocity * dt;
				if (o.collider == null || !o.collider.enabled)
					continue;
				foreach (Collider c in colliders) {
					if (c != o.collider)
						PushOut(o.transform, body, c.transform);
				}
			}
			HashSet<long> touching = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (Depth(a.transform, b.transform, 0) < -0.001f || Depth(a.transform, b.transform, 1) < -0.001f || Depth(a.transform, b.transform, 2) < -0.001f)
						continue;
					long key = (long)a.id << 32 | (uint)b.id;
					touching.Add(key);
					if (!contacts.Contains(key)) {
						Touched(a, b);
						Touched(b, a);
					}
				}
			}
			contacts = touching;
		}

		static void Touched (Collider self, Collider other) {
			foreach (Component c in self.gameObject.components.ToArray()) {
				if (c is MonoBehaviour)
					Call(c, "OnCollisionEnter", new Collision { collider = other });
			}
		}

		/// <summary>
		/// How far two boxes overlap along one axis; below 0 they are apart.
		/// </summary>
		static float Depth (Transform a, Transform b, int axis) {
			return (Math.Abs(a.localScale[axis]) + Math.Abs(b.localScale[axis])) / 2 - Math.Abs(a.position[axis] - b.position[axis]);
		}

		static void PushOut (Transform t, Rigidbody body, Transform other) {
			int axis = 0;
			for (int i = 1; i < 3; i++) {
				if (Depth(t, other, i) < Depth(t, other, axis))
					axis = i;
			}
			float depth = Depth(t, other, axis);
			if (depth <= 0)
				return;
			float side = t.position[axis] >= other.position[axis] ? 1 : -1;
			Vector3 p = t.position;
			p[axis] += side * depth;
			t.position = p;
			Vector3 v = body.velocity;
			if (v[axis] * side < 0) {
				v[axis] = 0;
				body.velocity = v;
			}
		}
	}
}
