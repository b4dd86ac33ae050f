// Stand-in for the Unity engine, the host program that loads these scripts; the engine itself does not run
// here. It holds the members the scripts call, and the host's part in Host: the frame loop (Awake, Start,
// Update, Invoke and coroutines in scaled time) and clearing the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a missing object tests false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		// Components of type T on the objects active in the hierarchy, in creation order.
		internal static List<T> Active<T>() {
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the named method on each script of this object, the way the physics engine delivers
		/// OnTriggerEnter, OnTriggerStay and OnTriggerExit.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public void SetParent(Transform newParent) {
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			// The body runs at once, up to its first yield.
			coroutine.Resume();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Call(methodName, null));
		}

		public void StopCoroutine(Coroutine routine) {
			routine.done = true;
		}

		public void Invoke(string methodName, float time) {
			Host.invokes.Add(new Host.Invocation { script = this, methodName = methodName, time = Host.now + time });
		}

		// Unity finds its messages (Awake, Update, OnTriggerEnter, Invoke's methods) by name, private ones too.
		internal object Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try {
				return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public sealed class Coroutine {
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
			Host.coroutines.Add(this);
		}

		internal void Resume() {
			// As in Unity, a coroutine ends with its object's deactivation.
			if (done || !owner.gameObject.activeInHierarchy || !routine.MoveNext()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Host.now + (wait == null ? 0 : wait.seconds);
			frame = Host.frame;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's part, not Unity's API: runs the frame loop and clears the scene between runs.
	/// </summary>
	public static class Host {
		internal class Invocation {
			internal MonoBehaviour script;
			internal string methodName;
			internal double time;
		}

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		// Scaled time, kept in double so the tiny steps of a frozen game still add up.
		internal static double now;
		internal static int frame;

		/// <summary>
		/// Runs one frame of the given real length: Awake of every newly active script, then Start, Update,
		/// the Invokes and coroutines that are due in scaled time, and a held-back scene switch.
		/// </summary>
		public static void Step(float seconds = 0.02f) {
			frame++;
			Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour script in GameObject.Active<MonoBehaviour>().Where(s => !s.awoken)) {
				script.awoken = true;
				script.Call("Awake", null);
			}
			foreach (MonoBehaviour script in GameObject.Active<MonoBehaviour>().Where(s => s.enabled && !s.started)) {
				script.started = true;
				script.Call("Start", null);
			}
			foreach (MonoBehaviour script in GameObject.Active<MonoBehaviour>().Where(s => s.enabled && s.started))
				script.Call("Update", null);
			foreach (Invocation due in invokes.Where(i => i.time <= now).OrderBy(i => i.time).ToList()) {
				invokes.Remove(due);
				due.script.Call(due.methodName, null);
			}
			foreach (Coroutine coroutine in coroutines.Where(c => c.frame < frame && c.resumeAt <= now).ToList())
				coroutine.Resume();
			coroutines.RemoveAll(c => c.done);
			if (Application.loading != null && Application.loading.allowSceneActivation) {
				Application.loadedLevel = Application.loading.level;
				Application.loading = null;
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Runs frames of 0.02 s for the given real time.
		/// </summary>
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
				Step();
		}

		public static void Clear() {
			GameObject.all.Clear();
			coroutines.Clear();
			invokes.Clear();
			now = 0;
			frame = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear();
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.EndFrame();
			Debug.lines.Clear();
			Application.loadedLevel = 0;
			Application.loading = null;
			Application.openedURL = null;
			Handheld.moviePlayed = null;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float smoothDeltaTime;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3(); } }
		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1 }; } }
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour {
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float fieldOfView = 60;

		/// <summary>
		/// The first enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get { return GameObject.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		/// <summary>
		/// The world point at depth position.z in front of this perspective camera, through the screen
		/// pixel (position.x, position.y).
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 forward = transform.forward.normalized;
			Vector3 right = Vector3.Cross(Vector3.up, forward).normalized;
			Vector3 up = Vector3.Cross(forward, right);
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + forward * position.z
				+ right * ((position.x / Screen.width * 2 - 1) * halfWidth)
				+ up * ((position.y / Screen.height * 2 - 1) * halfHeight);
		}
	}

	/// <summary>
	/// A box of the given size around its object's position.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in GameObject.Active<Collider>()) {
				if (!collider.enabled)
					continue;
				Vector3 min = collider.transform.position - collider.size * 0.5f;
				Vector3 max = collider.transform.position + collider.size * 0.5f;
				// Slab test: the ray is in the box between the last entry and the first exit over the three axes.
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					if (dir[axis] == 0) {
						if (origin[axis] < min[axis] || origin[axis] > max[axis])
							leave = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[axis] - origin[axis]) / dir[axis];
					float t2 = (max[axis] - origin[axis]) / dir[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
				// As in Unity, a ray that starts inside a collider does not hit it.
				if (enter >= 0 && enter <= leave && enter <= maxDistance)
					hits.Add(new RaycastHit { distance = enter, collider = collider });
			}
			return hits.ToArray();
		}
	}

	/// <summary>
	/// Nothing is animated here: it keeps what was asked, so a caller can see it.
	/// </summary>
	public class Animation : Behaviour {
		public string clip = "default";
		public bool isPlaying;
		public readonly List<string> played = new List<string>();
		public readonly List<string> queued = new List<string>();

		public void Play() {
			Play(clip);
		}

		public void Play(string animation) {
			played.Add(animation);
			isPlaying = true;
		}

		public void PlayQueued(string animation) {
			queued.Add(animation);
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Plays no sound: it keeps whether its clip plays and each one-shot clip with the volume it had.
	/// </summary>
	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		public readonly List<(AudioClip clip, float volume)> shots = new List<(AudioClip, float)>();

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			shots.Add((clip, volume));
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}
	}

	/// <summary>
	/// The input devices: the host sets the axes and the buttons held.
	/// </summary>
	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<string> heldLastFrame = new HashSet<string>();

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static float GetAxisRaw(string axisName) {
			return GetAxis(axisName);
		}

		public static bool GetButton(string buttonName) {
			return buttons.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName) {
			return buttons.Contains(buttonName) && !heldLastFrame.Contains(buttonName);
		}

		internal static void EndFrame() {
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(buttons);
		}
	}

	/// <summary>
	/// Scenes are not written, so loading one only changes loadedLevel.
	/// </summary>
	public static class Application {
		public static int loadedLevel;
		public static AsyncOperation loading;
		public static string openedURL;

		public static void LoadLevel(int index) {
			loadedLevel = index;
		}

		public static AsyncOperation LoadLevelAsync(int index) {
			return loading = new AsyncOperation(index);
		}

		public static void OpenURL(string url) {
			openedURL = url;
		}
	}

	/// <summary>
	/// The scene switches at the end of a frame in which allowSceneActivation is true.
	/// </summary>
	public class AsyncOperation {
		public readonly int level;
		public bool allowSceneActivation = true;

		internal AsyncOperation(int level) {
			this.level = level;
		}
	}

	public enum FullScreenMovieControlMode {
		CancelOnInput
	}

	/// <summary>
	/// The device's movie player: it keeps the path of the movie it was asked to play.
	/// </summary>
	public static class Handheld {
		public static string moviePlayed;

		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			moviePlayed = path;
		}
	}

	public static class Debug {
		public static readonly List<string> lines = new List<string>();

		public static void Log(object message) {
			lines.Add(message.ToString());
		}
	}

	public class HideInInspector : Attribute {
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

// Named only in the scripts' using lines.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
	}
}
