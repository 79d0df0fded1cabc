// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members the
// game's scripts call, each doing plainly what the engine does. No physics, rendering or sound.
// Engine, at the bottom, is the host's side: it runs the frames and has the host build each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => alive(o);
		public static bool operator ==(Object a, Object b) => alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var src = original as GameObject;
			// Only a GameObject can be copied here, and a component passed in fails with a null
			// reference, while Unity clones a component's whole object and returns the copied
			// component; children are not copied, and cloned fields still point at the original's
			// objects, where Unity copies the hierarchy and remaps such references.
			var go = new GameObject(src.name + "(Clone)") { tag = src.tag, self_active = src.self_active };
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				var copy = c.copy();
				copy.awoken = copy.started = false;
				copy.gameObject = go;
				go.add(copy);
			}
			foreach (var c in go.components.ToArray())
				Engine.awake(c);
			return go as T;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			// The cast accepts only a GameObject, so destroying a component throws here, while
			// Unity removes just that component.
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool self_active = true, prefab;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			// The Transform is not put in the components list, so GetComponent<Transform>() gives
			// null here, unlike Unity, which returns it.
			transform = new Transform { gameObject = this, name = name };
			Engine.objects.Add(this);
		}

		public bool activeSelf => self_active;
		public bool activeInHierarchy => self_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Activating wakes nothing at once; Awake waits for the next frame and OnEnable is never
		/// called, while Unity calls Awake and OnEnable during SetActive.
		/// </summary>
		public void SetActive(bool value) => self_active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake runs only in the next frame, while Unity calls it inside AddComponent on an
			// active object.
			return (T)add(new T { gameObject = this });
		}

		internal Component add(Component c)
		{
			c.name = name;
			components.Add(c);
			if (!prefab)
				Engine.components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.ToArray())
				{
					var m = Engine.method(c.GetType(), methodName);
					if (m != null)
					{
						received = true;
						Engine.call(c, m, value);
					}
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		/// <summary>
		/// A tag that is not defined gives an empty result in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
		internal Component copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, body = routine };
			if (Engine.step(r))
				Engine.routines.Add(r);
		}

		public void StartCoroutine(string methodName, object value = null)
		{
			Engine.call(this, Engine.method(GetType(), methodName), value);
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform parent_transform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added; its rotation and scale are ignored, unlike
			// Unity.
			get => parent_transform ? parent_transform.position + localPosition : localPosition;
			set => localPosition = parent_transform ? value - parent_transform.position : value;
		}

		// As in the engine, a new parent keeps the child where it stands; it then moves with its parent.
		public Transform parent
		{
			get => parent_transform;
			set { var p = position; parent_transform = value; position = p; }
		}

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) / distance * maxDistanceDelta;
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		static Quaternion axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		// Degrees, applied about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) => axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);

		// Faces forward with the world's up kept up; a zero forward gives identity.
		public static Quaternion LookRotation(Vector3 forward)
		{
			float length = forward.magnitude;
			if (length == 0)
				return identity;
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			double pitch = -Math.Asin(forward.y / length) * 180 / Math.PI;
			return Euler((float)pitch, (float)yaw, 0);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			double wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				double angle = Math.Acos(dot), sin = Math.Sin(angle);
				wa = Math.Sin((1 - t) * angle) / sin;
				wb = Math.Sin(t * angle) / sin;
			}
			var q = new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		// The whole-number range excludes its maximum, the float range includes it.
		public static int Range(int min, int max) => max > min ? source.Next(min, max) : min;
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
		// No physics runs: the forces only add up.
		public void AddForce(Vector3 force) => velocity += force;
	}

	public class Collider : Component { }

	public class AnimationState
	{
		public float speed = 1f, length = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float clip_start;

		/// <summary>
		/// A name never added gets a new state of length 1 s here, while Unity returns null for a
		/// clip the Animation does not hold.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

		public void CrossFade(string animation, float fadeLength)
		{
			playing = animation;
			clip_start = Time.time;
		}

		// A clip plays for its length over its speed.
		public bool IsPlaying(string name) => playing == name && Time.time - clip_start < this[name].length / this[name].speed;
		public void Stop() => playing = null;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("sound " + clip.name + " at " + position);
	}

	public class Texture2D : Object { }
	public class GUIStyle { }
	public struct Rect { }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory and are lost when the program ends, while Unity saves them to
		/// disk; only ints are kept.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Screen
	{
		public static bool lockCursor;
		public static int width = 1280, height = 800, sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Application
	{
		public static string identifier = "com.example.game";
		/// <summary>
		/// Indices follow the order in which scenes were first loaded, not Unity's build settings.
		/// </summary>
		public static int loadedLevel => Engine.scenes.IndexOf(SceneManagement.SceneManager.GetActiveScene().name);
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(Engine.scenes[index]);
		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("ERROR " + message);
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent never adds the required component, as Unity does.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class Header : Attribute
	{
		public Header(string header) { }
	}

	/// <summary>
	/// The host's side. Each frame of 1/30 s: Awake for every component newly active, then Start
	/// for each of them, in the order added; Update for the enabled ones; due Invokes and
	/// coroutines; then the frame's Destroys and a pending scene load.
	/// </summary>
	public static class Engine
	{
		/// <summary>Builds a scene by name; set by the host.</summary>
		public static Action<string> Build;
		/// <summary>The scene's objects, for the host to find by name.</summary>
		public static IEnumerable<GameObject> Objects => objects;
		internal static string active_scene, pending_scene;
		internal static readonly List<string> scenes = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int next_frame;
			public float wake;
		}

		/// <summary>Empties the scene now and has the host build the named one.</summary>
		public static void Load(string scene)
		{
			foreach (var o in objects)
				o.destroyed = true;
			foreach (var c in components)
				c.destroyed = true;
			objects.Clear();
			components.Clear();
			invokes.Clear();
			destroys.Clear();
			routines.Clear();
			pending_scene = null;
			active_scene = scene;
			if (!scenes.Contains(scene))
				scenes.Add(scene);
			Build(scene);
		}

		/// <summary>Keeps a prefab out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			prefab.prefab = true;
			objects.Remove(prefab);
			components.RemoveAll(c => c.gameObject == prefab);
			return prefab;
		}

		/// <summary>Runs the engine for some seconds, in frames of 1/30 s (one frame at least).</summary>
		public static void Run(float seconds)
		{
			for (int n = Math.Max(1, (int)Math.Round(seconds * 30)); n > 0; n--)
				Frame();
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 30f;
			Time.time += Time.deltaTime;
			var all = components.ToArray();
			foreach (var c in all)
				awake(c);
			foreach (var c in all.Where(c => c.awoken && !c.started && live(c)))
			{
				c.started = true;
				call(c, "Start");
			}
			foreach (var c in all.Where(c => c.started && live(c)))
				call(c, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (i.owner)
					call(i.owner, i.method);
			}
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy || frame >= r.next_frame && Time.time >= r.wake && !step(r))
					routines.Remove(r);
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
			{
				destroys.Remove(d);
				destroy(d.target);
			}
			if (pending_scene != null)
				Load(pending_scene);
		}

		static bool live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

		internal static void awake(Component c)
		{
			if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				c.awoken = true;
				call(c, "Awake");
			}
		}

		static void destroy(GameObject target)
		{
			foreach (var o in objects.Where(o => is_below(o.transform, target)).ToArray())
			{
				o.destroyed = true;
				objects.Remove(o);
				foreach (var c in o.components)
				{
					c.destroyed = true;
					components.Remove(c);
				}
			}
		}

		static bool is_below(Transform t, GameObject target) => t.gameObject == target || t.parent && is_below(t.parent, target);

		/// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
		internal static bool step(Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
			r.next_frame = frame + 1;
			r.wake = more && r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return more;
		}

		/// <summary>The first method of that name in the type or its bases, with 0 or 1 parameter.</summary>
		internal static MethodInfo method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found))
				return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		static void call(Component c, string name)
		{
			var m = method(c.GetType(), name);
			if (m != null && m.GetParameters().Length == 0)
				call(c, m, null);
		}

		// As in the engine, an exception in a script is logged and the frame goes on; a returned
		// IEnumerator is started as a coroutine.
		internal static void call(Component c, MethodInfo m, object value)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				var type = ps[0].ParameterType;
				if (value == null && type.IsValueType)
					value = Activator.CreateInstance(type);
				else if (value is IConvertible && type.IsPrimitive && !type.IsInstanceOfType(value))
					value = Convert.ChangeType(value, type);
				args = new[] { value };
			}
			try
			{
				if (m.Invoke(c, args) is IEnumerator routine && c is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				var error = e is TargetInvocationException ? e.InnerException : e;
				Debug.LogError(error.GetType().Name + ": " + error.Message + " in " + c.GetType().Name + "." + m.Name);
			}
		}
	}
}
