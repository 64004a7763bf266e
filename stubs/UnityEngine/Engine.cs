// Stands in for the Unity engine: the frame loop, time, input, prefs, the application and scene loading.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The player loop. A frame runs Awake for new components, Start, Update, the coroutines, then
	/// Destroy, then the scene load asked for in it.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		internal static string loading;
		static int frame;
		static double time;
		// Set by Application.Quit; the run ends after the frame.
		public static bool quit;
		// Set by the player: builds the named scene's objects, or answers false when it has none.
		public static System.Func<string, bool> buildScene;

		// Something is still to run: a coroutine, a scene load or a new component's Start.
		public static bool busy {
			get { return routines.Count > 0 || loading != null || toStart.Count > 0 || toAwake.Exists(b => b.gameObject.activeInHierarchy); }
		}

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double at;
		}

		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			for (int i = 0; i < toAwake.Count; i++) {
				MonoBehaviour b = toAwake[i];
				if (!b.gameObject.activeInHierarchy) continue;
				toAwake.RemoveAt(i--);
				toStart.Add(b);
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in toStart.ToArray()) {
				if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
				toStart.Remove(b);
				b.started = true;
				Call(b, "Start");
			}
			foreach (GameObject g in scene.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.started && b.enabled && g.activeInHierarchy) Call(b, "Update");
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.frame < frame && time >= r.at - 1e-6 && !Step(r)) routines.Remove(r);
			}
			foreach (Object o in toDestroy) {
				if (o is GameObject) Remove((GameObject)o);
			}
			toDestroy.Clear();
			Input.before = new HashSet<string>(Input.held);
			if (loading != null && !quit) Load(loading);
		}

		/// <summary>
		/// The scene's objects go and the named scene is built; a scene the player has not got
		/// is reported and the current one stays.
		/// </summary>
		public static void Load(string name) {
			loading = null;
			List<GameObject> old = scene;
			string oldName = Application.loadedLevelName;
			scene = new List<GameObject>();
			Application.loadedLevelName = name;
			if (buildScene == null || !buildScene(name)) {
				scene = old;
				Application.loadedLevelName = oldName;
				System.Console.WriteLine("no scene " + name);
				return;
			}
			foreach (GameObject g in old) Kill(g);
			routines.Clear();
			toAwake.RemoveAll(b => b.destroyed);
			toStart.RemoveAll(b => b.destroyed);
			System.Console.WriteLine("scene " + name + " loaded");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			if (Step(r)) routines.Add(r);
		}

		// Runs the routine to its next yield; a WaitForSeconds resumes it once that much time has passed.
		static bool Step(Routine r) {
			bool more = false;
			try {
				more = r.body.MoveNext();
			} catch (System.Exception e) {
				System.Console.WriteLine("error: " + e);
			}
			WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
			r.frame = frame;
			r.at = time + (wait == null ? 0 : wait.seconds);
			return more;
		}

		// An error in a script is printed, and the frame goes on.
		static void Call(MonoBehaviour b, string method) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				System.Console.WriteLine("error: " + e.InnerException);
			}
		}

		static void Remove(GameObject g) {
			foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
			g.transform.parent = null;
			scene.Remove(g);
			Kill(g);
		}

		static void Kill(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}
	}

	public static class Time {
		// A fixed step of 50 frames a second.
		public static float deltaTime {
			get { return 0.02f; }
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { A, D, R, S, W, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, Keypad1, Keypad2, Keypad3, Mouse0 }

	/// <summary>
	/// The player sets what is held in each frame, by KeyCode name or by button name (Start, Back),
	/// and the mouse.
	/// </summary>
	public static class Input {
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();
		public static Vector3 mousePosition;
		public static float mouseX;
		public static float mouseY;
		public static float scroll;

		public static bool GetKey(KeyCode key) {
			return held.Contains(key.ToString());
		}

		public static bool GetKeyDown(KeyCode key) {
			return GetButtonDown(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key) {
			return !GetKey(key) && before.Contains(key.ToString());
		}

		public static bool GetButtonDown(string buttonName) {
			return held.Contains(buttonName) && !before.Contains(buttonName);
		}

		public static bool GetMouseButton(int button) {
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button) {
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static float GetAxis(string axisName) {
			switch (axisName) {
			case "Horizontal":
				return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
			case "Vertical":
				return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
			case "Mouse X":
				return mouseX;
			case "Mouse Y":
				return mouseY;
			case "Mouse ScrollWheel":
				return scroll;
			}
			return 0;
		}

		static float Pair(KeyCode arrow, KeyCode letter) {
			return GetKey(arrow) || GetKey(letter) ? 1 : 0;
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static string GetString(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
		}

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll() {
			prefs.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine("log: " + message);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class TooltipAttribute : System.Attribute {
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) {
			this.tooltip = tooltip;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The scene loads at the end of the frame.
		public static void LoadScene(string sceneName) {
			Engine.loading = sceneName;
		}
	}
}
