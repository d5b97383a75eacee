// Stand-in for the Unity engine (not Unity itself): time, input, window, levels and the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Fixed here, unlike Unity, where it is the last frame's length.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => frameCount * deltaTime;
	}

	public static class Input {
		// What the host holds down this frame: buttons ("Fire1"), keys ("escape") and mouse buttons ("mouse 0").
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> heldBefore = new HashSet<string>();
		public static Vector3 mousePosition; // from the bottom left, as in Unity

		// The host lets go of everything, so that its next press is a new one.
		public static void Release () {
			held.Clear();
			heldBefore.Clear();
		}

		public static bool GetButton (string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown (string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
		public static bool GetKeyDown (string name) => GetButtonDown(name);
		public static bool GetMouseButton (int button) => held.Contains("mouse " + button);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Screen {
		/// <summary>
		/// Fixed here, unlike Unity, which gives the window's size.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static bool hasQuit; // read by the host
		internal static int levelToLoad = -1;

		public static void LoadLevel (int index) => levelToLoad = index;
		public static void Quit () => hasQuit = true;
	}

	public static class GUI {
		// True in the frame whose mouse button 0 click falls inside the rect (origin top left).
		public static bool Button (Rect position, string text) =>
			Input.GetButtonDown("mouse 0") && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}

	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { } // no renderer
	}

	// The host's part: the scene, the levels it builds, and one frame in Unity's order.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<System.Action> levels = new List<System.Action>();
		internal static List<(MonoBehaviour owner, string name, IEnumerator routine, int frame)> coroutines = new();

		// Empties the scene and builds the level the host registered for that index.
		public static void Load (int index) {
			scene.Clear();
			coroutines.Clear();
			Physics.touching.Clear();
			Application.loadedLevel = index;
			levels[index]();
		}

		public static void Frame () {
			Time.frameCount++;
			for (List<MonoBehaviour> fresh; (fresh = Behaviours(false)).Count > 0; )
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Send(b, "Start");
				}
			// One FixedUpdate a frame here, where Unity may run several or none.
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "Update");
			foreach (var c in coroutines.ToList())
				if (c.frame < Time.frameCount && coroutines.Contains(c) && !c.routine.MoveNext()) coroutines.Remove(c);
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "OnGUI");
			scene.RemoveAll(g => g.destroyTime <= Time.time);
			coroutines.RemoveAll(c => !scene.Contains(c.owner.gameObject));
			Input.heldBefore = new HashSet<string>(Input.held);
			int level = Application.levelToLoad;
			Application.levelToLoad = -1;
			if (level >= 0) Load(level);
		}

		static List<MonoBehaviour> Behaviours (bool started) =>
			scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.started == started).ToList();

		// Calls the script's method by name, with the argument only where it takes one.
		internal static object Send (MonoBehaviour b, string message, object arg = null) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new[] { arg } : null, null);
		}
	}
}
