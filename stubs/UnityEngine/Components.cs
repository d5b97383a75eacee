// Stand-in for the Unity engine (not Unity itself): light, camera, sound, animation and material, as state only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Light : Behaviour {
		public Color color = new Color(1, 1, 1);
	}

	public class Camera : Behaviour {
		// The scene's first camera.
		public static Camera main => Engine.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	// No sound device: a source is "playing", "paused" or "stopped".
	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1;
		public string state = "stopped";
		public bool isPlaying => state == "playing";

		public void Play () => state = "playing";
		public void Stop () => state = "stopped";
		public void Pause () { if (isPlaying) state = "paused"; }
		public void UnPause () { if (state == "paused") state = "playing"; }
	}

	// No animation runs: the animator records the triggers it is given.
	public class Animator : Behaviour {
		public List<string> triggers = new List<string>();
		public void SetTrigger (string name) => triggers.Add(name);
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset (string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset (string name) => offsets.GetValueOrDefault(name);
	}
}
