// Stand-in for the Unity engine (UnityEngine), which can't be had outside the Unity editor and player.
// It keeps what the game's scripts call: objects and components in a hierarchy, the lifecycle Unity
// gives them (Awake, OnEnable / OnDisable, Start, Update), coroutines and Invoke on a simulated clock
// that Time.Advance moves on in frames, and plain in-memory versions of the engine services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a ? a : null, b ? b : null); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, since the casts throw for a component, which
			// Unity clones together with its object.
			return Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject copy = prefab.Clone();
			copy.name = prefab.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(prefab.activeSelf);
			return copy;
		}

		// Unity destroys at the end of the frame; here it happens at once.
		public static void Destroy(Object o) { DestroyImmediate(o); }

		/// <summary>
		/// Destroying a component only marks it, leaving it in its object's list; no destroy here
		/// calls OnDestroy, which Unity calls on every destroyed behaviour.
		/// </summary>
		public static void DestroyImmediate(Object o)
		{
			if(o is GameObject go) go.Remove();
			else if(o is not null) o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.keepOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : class
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : class { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, asset;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			scene.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) Changed(value);
		}

		// This subtree's activity in the hierarchy flipped: Awake on first activation, then OnEnable or OnDisable.
		void Changed(bool active)
		{
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Activated(active);
			foreach(Transform child in transform) if(child.gameObject.activeSelf) child.gameObject.Changed(active);
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class { return Tree().SelectMany(g => g.components).OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour b && activeInHierarchy) b.Activated(true);
			return c;
		}

		/// <summary>
		/// Only whole names match here, where Unity also reads a name with slashes as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// A method that no behaviour has is skipped silently, where Unity by default logs an error
		/// for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName);
		}

		IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name) { activeSelf = false };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			// MemberwiseClone keeps fields that point at objects inside the prefab pointing at the
			// prefab's own objects, while Unity redirects such references to the new copies.
			foreach(Component c in components) if(c is not Transform) copy.components.Add(c.CopyTo(copy));
			foreach(Transform child in transform)
			{
				GameObject childCopy = child.gameObject.Clone();
				childCopy.transform.parent = copy.transform;
				childCopy.activeSelf = child.gameObject.activeSelf;
			}
			return copy;
		}

		internal void Remove()
		{
			if(destroyed) return;
			if(activeInHierarchy) Changed(false);
			foreach(GameObject g in Tree().ToArray())
			{
				g.destroyed = true;
				scene.Remove(g);
				foreach(Component c in g.components) c.destroyed = true;
			}
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Vector3 position
		{
			// Parents' rotation and scale are ignored, so world position is the plain sum of local
			// positions, and InverseTransformPoint below is the plain difference; Unity applies
			// both.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if(isEnabled == value) return;
				isEnabled = value;
				if(this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal bool awoken, started;

		internal void Activated(bool active)
		{
			if(active && !awoken) {
				awoken = true;
				Call("Awake");
			}
			if(enabled && this) Call(active ? "OnEnable" : "OnDisable");
		}

		// Runs a message method by name, public or not, as Unity does; an exception is logged and the frame goes on.
		internal object Call(string method)
		{
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if(m == null) continue;
				try { return m.Invoke(this, null); }
				catch(TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
			}
			return null;
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CopyTo(owner);
			b.awoken = b.started = false;
			return b;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }

		public void Invoke(string methodName, float time) { invokes.Add((this, methodName, Time.now + time)); }

		public static void print(object message) { Debug.Log(message); }

		internal static void Frame()
		{
			MonoBehaviour[] live = FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
			foreach(MonoBehaviour b in live) if(!b.started && b) {
				b.started = true;
				if(b.Call("Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach(MonoBehaviour b in live) if(b && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach(var due in invokes.Where(i => i.at <= Time.now + 1e-6).ToArray())
			{
				invokes.Remove(due);
				if(due.target) due.target.Call(due.method);
			}
			coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.activeInHierarchy);
			foreach(Coroutine c in coroutines.ToArray()) c.Step();
		}
	}

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object wait;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Step()
		{
			if(done || (wait is Coroutine inner && !inner.done) || Time.now + 1e-6 < until) return;
			try { done = !routine.MoveNext(); }
			catch(Exception e) { Debug.LogError(e); done = true; }
			if(done) return;
			wait = routine.Current;
			until = wait is WaitForSeconds w ? Time.now + w.seconds : 0;
		}
	}

	public static class Time
	{
		public const float FrameSeconds = 0.1f;
		internal static double now;
		/// <summary>
		/// Nothing in this stub reads timeScale, so WaitForSeconds and Invoke run on unscaled time
		/// even at 0, unlike Unity, where both follow the scaled clock.
		/// </summary>
		public static float timeScale = 1f;
		/// <summary>
		/// This is the simulated clock moved by Advance, not the real time since start that Unity
		/// returns.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)now; } }

		// The host's one call: runs frames of FrameSeconds for the given seconds (at least one frame).
		public static void Advance(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
			for(int i = 0; i < frames; i++)
			{
				now += FrameSeconds;
				MonoBehaviour.Frame();
				Input.keysDown.Clear();
				Application.LoadPending();
			}
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		// Set by the host: builds the scene of a level once the previous one is gone.
		public static Action<int> sceneLoader;
		static int? pending;

		public static void LoadLevel(int level) { pending = level; }

		internal static void LoadPending()
		{
			if(pending == null) return;
			loadedLevel = pending.Value;
			pending = null;
			foreach(GameObject g in GameObject.scene.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.asset).ToArray()) Object.Destroy(g);
			sceneLoader?.Invoke(loadedLevel);
		}

		/// <summary>
		/// OpenURL and Quit only log here, where Unity opens the address or quits the player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR " + message); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// The host's registration: the object becomes an asset, out of the scene, loadable by its name.
		public static GameObject Add(GameObject prefab)
		{
			prefab.asset = true;
			prefabs[prefab.name] = prefab;
			return prefab;
		}

		public static Object Load(string name) { return prefabs.TryGetValue(name, out GameObject prefab) ? prefab : null; }
		/// <summary>
		/// Empty here: every asset is kept, where Unity unloads those no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	// Kept in memory; when PLAYERPREFS names a file, its key=value lines are read at first use and Save writes them back.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if(values == null) {
					values = new Dictionary<string, string>();
					string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
					if(File.Exists(file)) foreach(string line in File.ReadAllLines(file)) if(line.Contains('=')) values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if(!string.IsNullOrEmpty(file)) File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// The host presses a key for the next frame.
		public static void Press(KeyCode key) { keysDown.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public struct AnimatorStateInfo { public int nameHash; }

	// No controller asset here: a trigger takes the animator straight to the state of the same name.
	public class Animator : Behaviour
	{
		readonly HashSet<int> triggers = new HashSet<int>();
		int state;

		public static int StringToHash(string name) { return name.Aggregate(17, (h, c) => h * 31 + c); }
		public void SetTrigger(int id) { triggers.Add(id); state = id; }
		public void ResetTrigger(int id) { triggers.Remove(id); }
		/// <summary>
		/// A trigger stays set until ResetTrigger, and GetBool reads triggers; Unity consumes a
		/// trigger when a transition uses it, and its GetBool reads bool parameters.
		/// </summary>
		public bool GetBool(int id) { return triggers.Contains(id); }
		public void CrossFade(int stateNameHash, float transitionDuration) { state = stateNameHash; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = state }; }
	}

	// A device call: off a device it throws, unless the host or a test gave that Java method an answer.
	public class AndroidJavaObject
	{
		public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			if(answers.TryGetValue(methodName, out object answer)) return (T)answer;
			throw new InvalidOperationException(className + "." + methodName + ": no Java VM off a device");
		}
	}

	public class Camera : Behaviour {}
	public class AudioListener : Behaviour {}
	public class AudioClip : Object {}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("AudioSource.PlayClipAtPoint " + clip?.name); }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public class Rigidbody : Component { public RigidbodyConstraints constraints; }

	public static class Mathf
	{
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	}

	public struct Quaternion {}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}
}
