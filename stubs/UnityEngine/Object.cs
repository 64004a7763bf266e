// Stands in for the Unity engine: objects, components and the built-in components that the scripts use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed or missing object reads as false.
		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.toDestroy.Add(obj);
		}

		// Every active component of type T in the scene.
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.scene) {
				T c = g.GetComponent<T>();
				if (c != null && g.activeInHierarchy) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool active = true;
		public Transform transform;

		// A new object joins the current scene.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type type) {
			return Attach((Component)System.Activator.CreateInstance(type));
		}

		// Awake waits for the next frame, when the scene's fields are set.
		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.toAwake.Add((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.scene) {
				if (g.name == name && g.activeInHierarchy) return g;
			}
			return null;
		}

		internal GameObject Clone() {
			GameObject copy = new GameObject(name + "(Clone)");
			copy.active = active;
			foreach (Component c in components) {
				if (!(c is Transform)) copy.Attach(c.Copy());
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour) ((MonoBehaviour)c).started = false;
			return c;
		}
	}

	/// <summary>
	/// Positions are kept relative to the parent; rotation is kept as Euler angles in 0..360.
	/// </summary>
	public class Transform : Component {
		private Vector3 local;
		private Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public Vector3 localPosition {
			get { return local; }
			set { local = value; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Rotate(Vector3 eulers) {
			rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the routine at once up to its first yield.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
		}
	}

	/// <summary>
	/// Looks along +z; one screen unit is one world unit from the camera's position.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) {
					if (c.enabled) return c;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pos) {
			return new Ray(transform.position + new Vector3(pos.x, pos.y, 0), new Vector3(0, 0, 1));
		}
	}

	// A unit box around its object.
	public class Collider : Component {
	}

	public class AudioSource : Behaviour {
		public bool playOnAwake = true;
		public float volume = 1f;

		public void Play() {
			System.Console.WriteLine("sound played at volume " + volume);
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}
}
