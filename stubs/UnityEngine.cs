// Stand-in for the Unity engine (UnityEngine): it runs the scripts the way the engine does (lifecycle,
// time, input, scenes, messages) and draws, sounds and simulates nothing. Engine is its driving surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public string name;
		public static void Destroy(Object o) { Engine.destroyed.Add(o); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		/// <summary>
		/// Awake is not called here when the component is added; it waits for the engine's next
		/// wake pass, while Unity calls it at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A message that no component takes is dropped silently, where Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				Engine.Call(b, method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string method, float seconds) { Engine.Later(this, seconds, () => Engine.Call(this, method, null)); }
		/// <summary>
		/// Only WaitForSeconds yields are followed here; Unity also takes null, other yield
		/// instructions and nested coroutines.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		/// <summary>
		/// This is a field here, so eulerAngles.y can be set in place; in Unity it is a property
		/// and that assignment does not compile.
		/// </summary>
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only the y angle turns here and x and z are ignored; Unity rotates about all three axes.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles.y = (eulerAngles.y + y + 360) % 360; }
		/// <summary>
		/// Uses the yaw alone, where Unity applies the full rotation.
		/// </summary>
		public Vector3 TransformDirection(Vector3 d)
		{
			double a = eulerAngles.y * Math.PI / 180;
			return new Vector3((float)(d.x * Math.Cos(a) + d.z * Math.Sin(a)), d.y, (float)(d.z * Math.Cos(a) - d.x * Math.Sin(a)));
		}
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class CharacterController : Collider {
		/// <summary>
		/// Moves the full distance with no collision and returns nothing; Unity's Move slides along
		/// colliders and returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}
	public class Collision { public GameObject gameObject; }

	public class Renderer : Behaviour { public Material material; }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Material : Object { }
	public class Sprite : Object { }
	public class TextMesh : Component { public string text; }

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume;
		float playedAt = -1;
		public void Play() { playedAt = Engine.realTime; }
		public void Stop() { playedAt = -1; }
		// Sound runs on unscaled time: a clip that does not loop ends once its length has passed.
		public bool isPlaying { get { return playedAt >= 0 && (loop || Engine.realTime - playedAt < clip.length); } }
	}

	public class AnimationState { public float length, speed = 1f; }
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }
		/// <summary>
		/// The clip never ends on its own here: playing stays set until Stop or another Play, where
		/// Unity stops a non-looping clip when it finishes.
		/// </summary>
		public void Play(string name) { playing = name; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero { get { return new Vector2(); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Only these two keys exist, so the player's key command takes space and escape alone.
	/// </summary>
	public enum KeyCode { Space, Escape }

	public static class Time {
		public static float timeScale = 1f, deltaTime, smoothDeltaTime, time;
	}

	public static class Input {
		public static Vector3 acceleration;
		internal static string key;
		public static bool GetKeyDown(string name) { return key == name; }
		public static bool GetKeyDown(KeyCode code) { return key == code.ToString().ToLower(); }
	}

	public static class Application {
		public static int targetFrameRate, loadedLevel;
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void LoadLevel(int index) { Engine.next = Engine.scenes[index]; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Only ints, kept in memory for the process; Unity also stores floats and strings and
		/// saves them to disk.
		/// </summary>
		public static int GetInt(string key) { int v; ints.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
		public static string Dump() { return string.Join(" ", ints.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Resources {
		// Looks the name up case-insensitively among the files of Resources/ beside the game.
		public static Object Load(string path, Type type)
		{
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"))
				.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), path, StringComparison.OrdinalIgnoreCase));
			if (file == null)
				return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class GUI {
		public static void Box(Rect position, string text) { Engine.boxes.Add(new KeyValuePair<GameObject, string>(Engine.current, text)); }
	}

	/// <summary>
	/// The driving surface: a builder for each registered scene, frames of 1/60 s, keys, touches.
	/// </summary>
	public static class Engine {
		public const float Step = 1f / 60;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<KeyValuePair<GameObject, string>> boxes = new List<KeyValuePair<GameObject, string>>();
		public static string[] scenes;
		public static bool quit;
		public static float realTime;
		internal static string next, pressed;
		internal static GameObject current;
		internal static List<Object> destroyed = new List<Object>();
		static Action<string> build;
		static List<Tuple<float, MonoBehaviour, Action>> timers = new List<Tuple<float, MonoBehaviour, Action>>();

		public static void Register(string[] sceneNames, Action<string> builder)
		{
			scenes = sceneNames;
			build = builder;
		}

		public static void Load(string scene)
		{
			int index = Array.IndexOf(scenes, scene);
			if (index < 0) {
				Console.WriteLine("no scene named " + scene);
				return;
			}
			objects.Clear();
			timers.Clear();
			Application.loadedLevel = index;
			build(scene);
			Wake();
		}

		/// <summary>The key, by its lower-case name, is down in the next frame.</summary>
		public static void Press(string key) { pressed = key; }

		/// <summary>A touch reaches only an object active in hierarchy whose collider is enabled.</summary>
		public static bool Touch(GameObject target, string message)
		{
			Collider c = target.GetComponent<Collider>();
			if (!target.activeInHierarchy || c == null || !c.enabled)
				return false;
			target.SendMessage(message);
			return true;
		}

		public static void Frame()
		{
			Input.key = pressed;
			pressed = null;
			Time.deltaTime = Time.smoothDeltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += Step;
			Wake();
			Each("Update");
			foreach (var t in timers.Where(t => t.Item1 <= Time.time).OrderBy(t => t.Item1).ToList()) {
				timers.Remove(t);
				if (objects.Contains(t.Item2.gameObject))
					t.Item3();
			}
			boxes.Clear();
			Each("OnGUI");
			Input.key = null;
			objects.RemoveAll(g => destroyed.Any(d => d == g || g.transform.parent != null && d == g.transform.parent.gameObject));
			destroyed.Clear();
			if (next != null) {
				string scene = next;
				next = null;
				Load(scene);
			}
		}

		/// <summary>Awake, then Start, for the components not yet woken of the objects active in hierarchy.</summary>
		static void Wake()
		{
			foreach (MonoBehaviour b in Active().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			// Start runs here even for a disabled script, while Unity waits until the script is
			// enabled.
			foreach (MonoBehaviour b in Active().Where(b => !b.started).ToList()) {
				b.started = true;
				Call(b, "Start", null);
			}
		}

		static IEnumerable<MonoBehaviour> Active()
		{
			return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>());
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Active().Where(b => b.started).ToList())
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call(b, method, null);
		}

		internal static void Later(MonoBehaviour owner, float seconds, Action action)
		{
			timers.Add(Tuple.Create(Time.time + seconds, owner, action));
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			bool more = false;
			Guard(() => more = routine.MoveNext());
			if (more)
				Later(owner, ((WaitForSeconds)routine.Current).seconds, () => Resume(owner, routine));
		}

		/// <summary>Calls a method by name, private ones included, as the engine does; an error is printed.</summary>
		internal static void Call(MonoBehaviour target, string method, object value)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			current = target.gameObject;
			Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
		}

		static void Guard(Action action)
		{
			try {
				action();
			}
			catch (Exception e) {
				Console.WriteLine("Exception: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
