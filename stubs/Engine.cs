// Stand-in for the Unity engine (namespace UnityEngine), which cannot be had here. A plain scene of game
// objects and components that the host (the example) registers, loads and steps frame by frame; messages
// are found by name through reflection, as Unity sends them. No rendering and no physics simulation:
// the host reports the ball's contacts. Only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: the scenes and assets it registers by name, the objects in the scene, the frames.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Func<GameObject[]>> scenes = new Dictionary<string, Func<GameObject[]>>();
		public static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly float frameTime = 0.02f;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string nextScene;
		internal static int frame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray()) {
				Object.Destroy(go);
			}
			Enter(scenes[name]());
		}

		/// <summary>
		/// Puts the objects and their children into the scene, then wakes each behaviour.
		/// </summary>
		internal static void Enter(IEnumerable<GameObject> roots)
		{
			var added = new List<GameObject>();
			foreach (GameObject root in roots) {
				Collect(root, added);
			}
			foreach (GameObject go in added) {
				go.inScene = true;
				objects.Add(go);
			}
			foreach (GameObject go in added) {
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
					Send(mb, "Awake");
				}
			}
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children) {
				Collect(child.gameObject, into);
			}
		}

		/// <summary>
		/// One frame: Start where due, FixedUpdate, Update, animations, coroutines; a requested scene loads
		/// at its end.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(mb => !mb.started)) {
				if (mb.Running) {
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) {
						mb.StartCoroutine(routine);
					}
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(mb => mb.started)) {
					if (mb.Running) {
						Send(mb, message);
					}
				}
			}
			foreach (Animation animation in Active<Animation>()) {
				animation.Advance(frameTime);
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				coroutine.Step();
			}
			Input.EndFrame();
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// The components of that type on the active objects in the scene.
		/// </summary>
		public static T[] Active<T>()
		{
			return objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Calls the method of that name and argument count, at any visibility, declared on the target's
		/// type or a base type.
		/// </summary>
		internal static object Send(Component target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				for (Type type = key.Item1; method == null && type != null; type = type.BaseType) {
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[key] = method;
			}
			return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Object
	{
		static readonly HashSet<Object> live = new HashSet<Object>();
		public string name = "";

		public Object()
		{
			live.Add(this);
		}

		public static void Destroy(Object obj)
		{
			obj.Remove();
		}

		internal virtual void Remove()
		{
			live.Remove(this);
		}

		/// <summary>
		/// Resources.Load builds a new asset on each call, so the original itself is placed in the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) {
				Engine.Enter(new[] { go });
			}
			return original;
		}

		internal static Object[] All(Type type)
		{
			Object[] found = live.Where(type.IsInstanceOfType).ToArray();
			var typed = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(typed, 0);
			return typed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		/// <summary>
		/// The object's own flag; a child keeps its own when the parent's changes.
		/// </summary>
		public bool active = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (inScene && component is MonoBehaviour mb) {
				Engine.Send(mb, "Awake");
			}
			return component;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public void SendMessage(string methodName, params object[] args)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(mb, methodName, args);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.active && g.tag == tag);
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Remove();
			}
			foreach (Component component in components.ToArray()) {
				component.Remove();
			}
			transform.parent = null;
			inScene = false;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public sealed class Transform : Component
	{
		/// <summary>
		/// Positions are kept in world space; a parent's move does not carry its children.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 axis, float angle)
		{
			eulerAngles.z = ((eulerAngles.z + axis.z * angle) % 360 + 360) % 360;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool Running => enabled && gameObject.active && gameObject.inScene && gameObject.components.Contains(this);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return new Coroutine(this, routine);
		}
	}

	/// <summary>
	/// Runs to its first yield at once; then WaitForSeconds waits on Time.time, anything else one frame.
	/// It ends with its behaviour.
	/// </summary>
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int frame;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			Engine.coroutines.Add(this);
			Step();
		}

		internal void Step()
		{
			if (!owner.gameObject.inScene || !owner.gameObject.components.Contains(owner)) {
				Engine.coroutines.Remove(this);
			} else if (Engine.frame >= frame && Time.time >= until - 0.0001f) {
				if (!routine.MoveNext()) {
					Engine.coroutines.Remove(this);
					return;
				}
				frame = Engine.frame + 1;
				until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collider : Behaviour
	{
		public Vector3 size;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Renderer : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		bool sleeping;

		public bool IsSleeping()
		{
			return sleeping;
		}

		public void WakeUp()
		{
			sleeping = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>
		/// Removes the emitted particles; none are simulated here.
		/// </summary>
		public void Clear()
		{
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length;
		internal bool playing;
	}

	/// <summary>
	/// Named states that run from their time at their speed and stop, rewound, past either end.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states[name];
		public bool isPlaying => states.Values.Any(s => s.playing);

		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { length = length };
		}

		public bool Play(string name)
		{
			foreach (AnimationState state in states.Values) {
				state.playing = false;
			}
			states[name].playing = true;
			return true;
		}

		public void Stop(string name)
		{
			states[name].playing = false;
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing)) {
				state.time += state.speed * deltaTime;
				if (state.time < 0 || state.time > state.length) {
					state.playing = false;
					state.time = 0;
				}
			}
		}
	}

	/// <summary>
	/// Orthographic, one world unit a pixel, the screen's centre on the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera mainCamera => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - Screen.width / 2f + c.x, position.y - Screen.height / 2f + c.y, position.z + c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - c.x + Screen.width / 2f, position.y - c.y + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(position), Vector3.forward);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// Along +z: the nearest enabled collider in front of the origin whose bounds hold its x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit {
				collider = Engine.Active<Collider>().Where(c => c.enabled && c.bounds.center.z >= ray.origin.z && c.bounds.Contains(new Vector3(ray.origin.x, ray.origin.y, c.bounds.center.z)))
					.OrderBy(c => c.bounds.center.z).FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2 && Math.Abs(point.z - center.z) <= size.z / 2;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public void Set(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct AccelerationEvent
	{
		public Vector3 acceleration;
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;
		public static float Cos(float f) => MathF.Cos(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { A, D, LeftArrow, RightArrow, Escape, Space, Menu }

	/// <summary>
	/// The host sets the pointer, the keys and the device's tilt; a press or release shows for one frame.
	/// </summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		static bool mouse, mouseDown, mouseUp;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static AccelerationEvent[] accelerationEvents => new[] { new AccelerationEvent { acceleration = acceleration } };

		public static void SetMouseButton(bool pressed)
		{
			mouseDown = pressed && !mouse;
			mouseUp = !pressed && mouse;
			mouse = pressed;
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys.Add(key)) {
				keysDown.Add(key);
			} else if (!pressed) {
				keys.Remove(key);
			}
		}

		public static void ResetInputAxes()
		{
			mouse = false;
			keys.Clear();
			acceleration = Vector3.zero;
			EndFrame();
		}

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
		}

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouse;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static SystemLanguage systemLanguage = (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;
		public static bool quitRequested;

		/// <summary>
		/// The scene is replaced at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker: prints what starts and stops sounding.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying) {
				Console.WriteLine("sound: " + clip.name + " stops");
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	/// <summary>
	/// An asset the host registered under the path is built anew; else a text file of that name from the
	/// Resources folder beside the program.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Engine.assets.TryGetValue(path, out Func<Object> build) ? build() : ReadText(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static TextAsset ReadText(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}

		/// <summary>
		/// Nothing is cached: each Load builds anew.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Object.All(type);
		}
	}

	/// <summary>
	/// Kept in a file outside the project, so the next start restores them; tests point path elsewhere.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}
}
