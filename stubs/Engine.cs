// Stand-in for the Unity engine, which can't be had here: objects, components, behaviour messages
// and coroutines as src/ uses them, and a frame loop of its own (Loop) that the host steps.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal virtual bool gone => false;

		public static void Destroy(Object obj) {
			Loop.doomed.Add((GameObject)obj);
		}

		// As in Unity, a destroyed object compares equal to null.
		static bool Dead(Object obj) => obj is null || obj.gone;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Loop.objects.Add(this);
		}

		internal override bool gone => destroyed;
		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
		}

		// A RectTransform takes the place of the Transform, as in Unity.
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			if (component is Transform)
				components[0] = component;
			else
				components.Add(component);
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Loop.objects.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Loop.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();

		internal void Kill() {
			destroyed = true;
			Loop.objects.Remove(this);
			transform.parent?.children.Remove(transform);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool gone => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent {
			get => parentTransform;
			set { parentTransform = value; value.children.Add(this); }
		}

		// No parent rotation or scale: world position is the parent's plus the local one.
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
		public int GetSiblingIndex() => parent.children.IndexOf(this);

		public void Rotate(Vector3 eulers) {
			eulerAngles += eulers;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine, owner = this };
			Loop.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public static void print(object message) {
			Console.Error.WriteLine(message);
		}

		// Messages are found by name, private ones too, as Unity does.
		internal void Send(string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		int frame;
		float wait;
		Coroutine inner;

		// Resumes no sooner than the next frame, once its wait is over and the coroutine it yielded has ended.
		internal void Step() {
			if (frame == Loop.frame || (wait -= Time.deltaTime) > 0 || inner != null && !inner.done)
				return;
			Resume();
		}

		internal void Resume() {
			frame = Loop.frame;
			done = !routine.MoveNext();
			wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			inner = routine.Current as Coroutine;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// The stand-in's own piece: scenes registered by name with the code that builds them, and one
	/// frame at a time: Start, Update, coroutines, triggers, then destroys and a pending scene load.
	/// </summary>
	public static class Loop {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		internal static int frame;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			frame++;
			MonoBehaviour[] behaviours = Live<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				behaviour.Send("Update");
			coroutines.RemoveAll(c => c.done || c.owner.gone);
			foreach (Coroutine coroutine in coroutines.ToArray())
				coroutine.Step();
			Triggers();
			foreach (GameObject obj in doomed)
				obj.Kill();
			doomed.Clear();
			if (pendingScene != null)
				LoadPendingScene();
		}

		static T[] Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

		// Every collider is a circle of radius 0.5; a pair that starts to overlap tells both objects.
		static void Triggers() {
			Collider2D[] colliders = Live<Collider2D>();
			Vector3[] positions = colliders.Select(c => c.transform.position).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Vector3 apart = positions[i] - positions[j];
					if (apart.x * apart.x + apart.y * apart.y >= 1)
						continue;
					now.Add((colliders[i], colliders[j]));
					if (touching.Contains((colliders[i], colliders[j])))
						continue;
					Enter(colliders[i], colliders[j]);
					Enter(colliders[j], colliders[i]);
				}
			}
			touching = now;
		}

		static void Enter(Collider2D own, Collider2D other) {
			foreach (MonoBehaviour behaviour in own.GetComponents<MonoBehaviour>())
				behaviour.Send("OnTriggerEnter2D", other);
		}

		// Every object of the scene goes; statics stay, as in Unity.
		static void LoadPendingScene() {
			foreach (GameObject obj in objects)
				obj.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			string scene = pendingScene;
			pendingScene = null;
			scenes[scene]();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Loop.pendingScene = sceneName;
		}
	}
}
