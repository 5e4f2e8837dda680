// Stand-in for the Unity engine (UnityEngine), which can't be had here: one scene of GameObjects, the
// frame loop, coroutines, SendMessage, an orthographic camera, ray tests against box colliders, touches
// and the few services the game's scripts call. Nothing is drawn; the host reads the scene as it is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>The host's side of the engine: the scene, one frame at a time, and the touches of a frame.</summary>
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(GameObject go, double at)> doomed = new List<(GameObject, double)>();
		internal static Touch[] touches = new Touch[0];
		internal static int frame;
		internal static double time;

		/// <summary>Empties the scene before a new load.</summary>
		public static void Clear() {
			Objects.Clear();
			routines.Clear();
			doomed.Clear();
		}

		/// <summary>Takes a prefab asset out of the scene: only its clones take part in it.</summary>
		public static GameObject Template(GameObject go) {
			Objects.Remove(go);
			return go;
		}

		/// <summary>Runs one frame of 1/60 s with these touches on the screen.</summary>
		public static void Frame(params Touch[] frameTouches) {
			touches = frameTouches;
			frame++;
			// Every frame advances exactly 1/60 s of simulated time, unlike Unity, where the frame
			// time varies with real time.
			time += 1 / 60.0;
			// Awake and OnEnable run at the start of the next Frame, unlike Unity, which calls
			// them as soon as the object or component is created.
			foreach (var b in Behaviours().Where(b => !b.awake)) {
				b.awake = true;
				b.Call("Awake");
				b.Call("OnEnable");
			}
			foreach (var b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours())
				b.Call("Update");
			foreach (var c in routines.ToArray())
				if (!c.done && c.Due)
					c.Step();
			routines.RemoveAll(c => c.done);
			foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToArray()) {
				doomed.Remove(d);
				Objects.Remove(d.go);
			}
		}

		internal static void Destroy(GameObject go, float t) {
			// With no delay the object leaves the scene at once, unlike Unity, which destroys it
			// only at the end of the current frame.
			if (t > 0)
				doomed.Add((go, time + t));
			else
				Objects.Remove(go);
		}

		static MonoBehaviour[] Behaviours() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);

		/// <summary>Clones a GameObject with its components into the scene, named "X(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var go = new GameObject(from.name + "(Clone)") { tag = from.tag };
			go.transform.position = position;
			go.SetActive(from.activeSelf);
			foreach (var c in from.components)
				go.components.Add(c.CloneTo(go));
			return go;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.Objects.Add(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;
		public void SetActive(bool value) => activeSelf = value;
		public void SetActiveRecursively(bool state) => SetActive(state);
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method of that name, public or private, on every script of this object.</summary>
		public void SendMessage(string methodName, params object[] args) => Deliver(methodName, args, true);

		internal void Deliver(string methodName, object[] args, bool requireReceiver) {
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				received |= b.Call(methodName, args);
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, params object[] args) => gameObject.SendMessage(methodName, args);

		internal Component CloneTo(GameObject go) {
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Transform {
		public Vector3 position;
		/// <summary>
		/// There is no parenting here, so the local position is the world position, unlike Unity,
		/// where it is relative to the parent.
		/// </summary>
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		MethodInfo Method(string name, int count) => GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);

		internal bool Call(string name, params object[] args) {
			var m = Method(name, args.Length);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		public Coroutine StartCoroutine(string methodName) =>
			new Coroutine(this, methodName, (IEnumerator)Method(methodName, 0).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));

		public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, null, routine);

		/// <summary>Stops the coroutines that were started by this name.</summary>
		public void StopCoroutine(string methodName) {
			foreach (var c in Engine.routines.Where(c => c.owner == this && c.name == methodName))
				c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (var c in Engine.routines.Where(c => c.owner == this))
				c.done = true;
		}
	}

	/// <summary>A running coroutine: it runs to its first yield at once, then on later frames when what it waits for is due.</summary>
	public class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		readonly IEnumerator routine;
		internal bool done;
		object waitFor;
		int nextFrame;

		internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine) {
			this.owner = owner;
			this.name = name;
			this.routine = routine;
			Engine.routines.Add(this);
			Step();
		}

		internal bool Due => waitFor is WaitForSeconds w ? Engine.time >= w.until - 1e-6 : waitFor is Coroutine c ? c.done : Engine.frame >= nextFrame;

		internal void Step() {
			if (!routine.MoveNext())
				done = true;
			waitFor = routine.Current;
			nextFrame = Engine.frame + 1;
		}
	}

	public class WaitForSeconds {
		internal readonly double until;
		public WaitForSeconds(float seconds) { until = Engine.time + seconds; }
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		/// <summary>For an orthographic camera looking along +z: the ray from the screen point straight ahead.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			var c = transform.position;
			// The camera's rotation and any perspective projection are ignored, unlike Unity's
			// ScreenPointToRay.
			return new Ray(new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfWidth, c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			var c = transform.position;
			return new Vector3(((position.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((position.y - c.y) / orthographicSize + 1) / 2 * Screen.height, position.z - c.z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component { }

	/// <summary>A unit box centred on its object.</summary>
	public class BoxCollider : Collider { }

	public static class Physics {
		/// <summary>Finds the nearest active box collider that the ray meets within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (var go in Engine.Objects.Where(o => o.activeSelf)) {
				// Every box is taken as a unit cube at the object's position, so the size, centre
				// and scale that Unity's BoxCollider uses are ignored.
				var box = go.GetComponent<BoxCollider>();
				if (box == null)
					continue;
				var p = go.transform.position;
				float near = 0, far = best;
				if (Slab(origin.x, direction.x, p.x, ref near, ref far) && Slab(origin.y, direction.y, p.y, ref near, ref far)
					&& Slab(origin.z, direction.z, p.z, ref near, ref far) && (hitInfo.collider == null || near < best)) {
					best = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float centre, ref float near, ref float far) {
			if (direction == 0)
				return Math.Abs(origin - centre) <= 0.5f;
			float t1 = (centre - 0.5f - origin) / direction, t2 = (centre + 0.5f - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Input {
		public static int touchCount => Engine.touches.Length;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) {
			this.position = position;
			this.phase = phase;
		}
	}

	/// <summary>
	/// Unity also has Stationary and Canceled; this stub has only three phases.
	/// </summary>
	public enum TouchPhase { Began, Moved, Ended }

	public static class Screen {
		public static int width, height, sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum SystemLanguage { Japanese, Korean, Spanish, French, German, Russian, Portuguese, Italian, English }

	public static class Application {
		static readonly string[] codes = { "ja", "ko", "es", "fr", "de", "ru", "pt", "it" };

		/// <summary>The language of the process's UI culture; any that isn't listed is English.</summary>
		public static SystemLanguage systemLanguage {
			get {
				int i = Array.IndexOf(codes, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
				return i < 0 ? SystemLanguage.English : (SystemLanguage)i;
			}
		}
	}

	public enum TextAnchor { LowerLeft }

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		/// <summary>
		/// This is simulated frame time, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)Engine.time;
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		/// <summary>
		/// Nothing writes the dictionary in this stub, so every key gives 0, unlike Unity, which
		/// returns the saved value.
		/// </summary>
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	/// <summary>A sound asset: here only its name, a blank placeholder.</summary>
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public void Play() => Debug.Log("AudioSource: playing " + clip.name + (loop ? " (loop)" : ""));
	}
}
