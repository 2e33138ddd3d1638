// Plain stand-in for the engine (UnityEngine): frames, time, input, saved values, scenes and the
// Java bridge. Engine is not the engine's own: it drives the stand-in for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object> ();
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		internal static string loading;
		internal static AsyncOperation loadingOperation;
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
		}

		public static void Press (KeyCode key) { pressed.Add (key); }

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Time.fixedDeltaTime); i > 0; i--)
				Frame ();
		}

		public static void Frame ()
		{
			// The step is always the fixed step times timeScale; in Unity deltaTime follows the
			// real frame time.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (!b.awoke && Live (b)) {
					b.awoke = true;
					Call (b, "Awake", new object[0]);
				}
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (!b.started && Live (b)) {
					b.started = true;
					Call (b, "Start", new object[0]);
				}
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				// Bodies only move by their velocity here, with no gravity or collisions, unlike
				// Unity's Rigidbody.
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ())
					if (!body.isKinematic)
						body.transform.position += body.velocity * Time.deltaTime;
			}
			Each ("Update");
			foreach (Routine r in routines.ToArray ()) {
				AsyncOperation operation = r.steps.Current as AsyncOperation;
				if (!r.owner)
					routines.Remove (r);
				else if (Time.time >= r.until && (operation == null || operation.isDone) && !Step (r))
					routines.Remove (r);
			}
			foreach (KeyValuePair<Object, float> due in destroys.Where (d => d.Value <= Time.time).ToArray ()) {
				destroys.Remove (due);
				if (due.Key is GameObject g)
					g.Remove ();
				else
					due.Key.destroyed = true;
			}
			if (loading != null) {
				Application.LoadLevel (loading);
				loading = null;
				loadingOperation.isDone = true;
			}
			pressed.Clear ();
		}

		static void Each (string method)
		{
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (b.started && b.enabled && Live (b))
					Call (b, method, new object[0]);
		}

		static bool Live (MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

		// Calls a script's method by name, private or not; an error is printed and the frame goes on.
		internal static bool Call (Component c, string name, object[] args)
		{
			MethodInfo method = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args.Length);
			if (method == null)
				return false;
			try {
				IEnumerator routine = method.Invoke (c, args) as IEnumerator;
				if (routine != null)
					StartCoroutine ((MonoBehaviour)c, routine);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
			return true;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step (r))
				routines.Add (r);
		}

		static bool Step (Routine r)
		{
			if (!r.steps.MoveNext ())
				return false;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, Space, V }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.pressed.Contains (key); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	// Kept in playerprefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> saved;

		static Dictionary<string, int> values {
			get {
				if (saved == null)
					saved = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return saved;
			}
		}

		public static int GetInt (string key)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) { values [key] = value; }

		public static void DeleteAll () { values.Clear (); }

		public static void Save () { File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value)); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName { get; private set; }

		// Destroys every object of the scene and builds the named one.
		public static void LoadLevel (string name)
		{
			Action build;
			if (!Engine.Scenes.TryGetValue (name, out build)) {
				Debug.Log ("Scene " + name + " is not known");
				return;
			}
			// The old scene goes and the new one is built inside this call; Unity completes a load
			// in the next frame.
			foreach (GameObject g in Engine.Objects.ToArray ())
				g.Remove ();
			loadedLevelName = name;
			build ();
		}

		// The scene comes in at the end of the frame.
		public static AsyncOperation LoadLevelAsync (string name)
		{
			Engine.loading = name;
			return Engine.loadingOperation = new AsyncOperation ();
		}

		public static void OpenURL (string url) { Debug.Log ("Opening " + url); }
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			Object asset;
			return Engine.Assets.TryGetValue (path, out asset) ? asset : null;
		}

		/// <summary>
		/// The type is ignored here; Unity returns only an asset of that type.
		/// </summary>
		public static Object Load (string path, Type type) { return Load (path); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// Stands in for the renderer's gizmos: each line is printed.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine (Vector3 from, Vector3 to) { Debug.Log ("Line " + from + " to " + to + " in " + color); }
	}

	// Stands in for the Java bridge: each call is printed.
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject (string className) { this.className = className; }

		public void Call (string methodName, params object[] args) { Debug.Log ("Java " + className + "." + methodName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return typeof (T) == typeof (AndroidJavaObject) ? (T)(object)new AndroidJavaObject (className) : default (T);
		}
	}
}
