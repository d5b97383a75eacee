// Stand-in for the Unity engine (not Unity itself): objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		// Clones a GameObject with copies of its components, live in the scene.
		public static Object Instantiate (Object original) {
			GameObject o = (GameObject)original, g = new GameObject(o.name + "(Clone)");
			g.components.Clear();
			foreach (Component c in o.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.started = false;
				g.components.Add(k);
			}
			g.transform.parent = null;
			return g;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject g = (GameObject)Instantiate(original);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		// Takes the object out of the scene after t seconds of game time.
		public static void Destroy (Object obj, float t) {
			((GameObject)obj).destroyTime = Time.time + t;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal float destroyTime = float.MaxValue;

		// A prefab stays out of the running scene; only its clones run.
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			AddComponent<Transform>();
			if (!prefab) Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print (object message) => System.Console.WriteLine(message);

		// Runs to the first yield now, then a step a frame after Update.
		public void StartCoroutine (string methodName) {
			IEnumerator routine = (IEnumerator)Engine.Send(this, methodName);
			if (routine.MoveNext()) Engine.coroutines.Add((this, methodName, routine, Time.frameCount));
		}

		public void StopCoroutine (string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Vector3 position {
			// Parent scale is ignored here, unlike Unity, where it scales the child's offset.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		/// <summary>
		/// Set only in this stub; Unity's property can also be read.
		/// </summary>
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 up => rotation * Vector3.up;

		public void Rotate (Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

		// Forward at the target, world up kept: a turn about y, then a tilt about x.
		public void LookAt (Vector3 target) {
			Vector3 d = (target - position).normalized;
			float deg = 180 / System.MathF.PI;
			rotation = Quaternion.Euler(-System.MathF.Asin(d.y) * deg, System.MathF.Atan2(d.x, d.z) * deg, 0);
		}
	}
}
