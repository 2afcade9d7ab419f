// Stand-in for the Unity engine (UnityEngine.dll), which no package serves: only the members that
// the game's scripts, the example and the other stand-ins call. Engine at the bottom plays the
// engine's run loop: loading a scene, Awake, Start, Update, coroutines, delayed Destroy and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string gname;
		internal bool gdestroyed;

		public virtual string name { get { return gname; } set { gname = value; } }

		// false once destroyed, as in Unity
		public static implicit operator bool(Object obj) { return obj != null && !obj.gdestroyed; }

		public static void Destroy(Object obj, float t = 0f) { Engine.destroy(obj, t); }

		/// <summary>
		/// Takes only a GameObject here, so passing a component throws InvalidCastException; Unity
		/// also accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).gkeep = true; }

		// copies the object with its children and components; their Awake runs at once
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			bool loading = Engine.gloading;
			Engine.gloading = true;
			GameObject go = ((GameObject)original).copy(null);
			Engine.gloading = loading;
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.wakeall();
			return go;
		}

		internal Object clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> gcomponents = new List<Component>();
		internal bool gkeep;
		bool gactive = true;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return gactive; } }
		public bool activeInHierarchy { get { return gactive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.gobjects.Add(this);
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called here, unlike Unity.
			gactive = value;
			Engine.wakeall();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T comp = new T();
			comp.gameObject = this;
			gcomponents.Add(comp);
			Engine.wakeall();
			return comp;
		}

		public Component GetComponent(Type type) { return gcomponents.Find(c => type.IsInstanceOfType(c)); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// the object itself first, then its children depth first; active objects only, as in Unity
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component comp = GetComponent(type);
			foreach (Transform child in transform)
				comp = comp ?? child.gameObject.GetComponentInChildren(type);
			return comp;
		}

		/// <summary>
		/// Matches the name only; Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.gobjects.Find(go => go.name == name && go.activeInHierarchy); }

		public void SendMessage(string methodName, object value)
		{
			// Only public methods taking one argument are reached, and a name that no component
			// has does nothing; Unity also calls non-public methods and by default logs an error
			// when there is no receiver.
			foreach (Component comp in gcomponents.ToArray())
				comp.GetType().GetMethod(methodName)?.Invoke(comp, new object[] { value });
		}

		internal GameObject copy(Transform parent)
		{
			GameObject go = new GameObject(name);
			go.gactive = gactive;
			go.transform.parent = parent;
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			foreach (Component comp in gcomponents)
			{
				if (comp is Transform) continue;
				// MemberwiseClone copies fields as they are, so a clone's references into the
				// original hierarchy still point at the original, whereas Unity points them at the
				// matching copies.
				Component c = (Component)comp.clone();
				c.gameObject = go;
				c.gawake = c.gstarted = false;
				go.gcomponents.Add(c);
			}
			foreach (Transform child in transform)
				child.gameObject.copy(go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		internal bool gawake, gstarted;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.resume(this, routine);
			return new Coroutine();
		}
	}

	public sealed class Coroutine { }

	public class Transform : Component, IEnumerable
	{
		Transform gparent;
		List<Transform> gchildren = new List<Transform>();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }

		public Transform parent
		{
			get { return gparent; }
			set
			{
				gparent?.gchildren.Remove(this);
				gparent = value;
				value?.gchildren.Add(this);
			}
		}

		/// <summary>
		/// Finds direct children by name only; Unity also takes a path such as a/b.
		/// </summary>
		public Transform Find(string name) { return gchildren.Find(t => t.name == name); }

		public IEnumerator GetEnumerator() { return gchildren.ToArray().GetEnumerator(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	// the renderer is not rebuilt: both mappings give the point back
	public class Camera : Behaviour
	{
		/// <summary>
		/// Gives the first object with any Camera, active or not; Unity takes the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.gobjects.Find(go => go.GetComponent<Camera>())?.GetComponent<Camera>(); } }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	// kept in memory, and in the file that PlayerPrefs.gfile names (one "key<TAB>i|s<TAB>value" a line)
	public static class PlayerPrefs
	{
		public static string gfile;
		static Dictionary<string, object> gprefs;

		static Dictionary<string, object> prefs
		{
			get
			{
				if (gprefs != null) return gprefs;
				gprefs = new Dictionary<string, object>();
				if (gfile != null && File.Exists(gfile))
					foreach (string line in File.ReadAllLines(gfile))
					{
						string[] words = line.Split('\t');
						gprefs[words[0]] = words[1] == "i" ? int.Parse(words[2]) : (object)words[2];
					}
				return gprefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (gfile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in prefs)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
			File.WriteAllLines(gfile, lines);
		}

		internal static void reset() { gprefs = null; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, Korean }

	public enum KeyCode { Escape }

	public static class Application
	{
		// as on a phone; the example can start it offline
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		public static void LoadLevel(string name) { Engine.gloadlevel = name; }
		public static void Quit() { Engine.quit(); }
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.gkeyup == key; }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		static System.Random grandom = new System.Random();
		public static int Range(int min, int max) { return grandom.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get { return Engine.gframe * Engine.step; } }
	}

	public sealed class WaitForSeconds
	{
		internal float gseconds;
		public WaitForSeconds(float seconds) { gseconds = seconds; }
	}

	public sealed class AudioClip : Object { }

	// the device's speaker: prints what it plays
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Console.WriteLine("music plays: " + clip.name); }
		public void Stop() { isPlaying = false; Console.WriteLine("music stops"); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("sound: " + clip.name); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	// a Java class of the Android side: the stand-in class of the same full name in stubs/
	public class AndroidJavaClass
	{
		Type gclass;

		public AndroidJavaClass(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				gclass = gclass ?? assembly.GetType(className);
		}

		public T CallStatic<T>(string methodName, params object[] args) { return (T)gclass.GetMethod(methodName).Invoke(null, args); }
	}

	/// <summary>
	/// The engine's run loop. A scene is built by gbuildscene (the example), then each component
	/// wakes; each frame starts new components, updates the active ones, resumes the coroutines
	/// whose wait is over and destroys what is due. Time moves a fixed step per frame.
	/// </summary>
	public static class Engine
	{
		// a power of two, so that game times add up without rounding
		public const float step = 1f / 32;
		public static readonly List<GameObject> gobjects = new List<GameObject>();
		public static Action<string> gbuildscene;
		public static bool gisquit;
		internal static int gframe;
		internal static string gloadlevel;
		internal static KeyCode? gkeyup;
		static KeyCode? gkeynext;
		internal static bool gloading;
		static List<Tuple<MonoBehaviour, IEnumerator, float, int>> gcoroutines = new List<Tuple<MonoBehaviour, IEnumerator, float, int>>();
		static List<Tuple<Object, float>> gdestroys = new List<Tuple<Object, float>>();

		public static void loadscene(string name)
		{
			foreach (GameObject go in gobjects.ToArray())
				if (go.transform.parent == null && !go.gkeep) kill(go);
			gloading = true;
			gbuildscene(name);
			gloading = false;
			wakeall();
		}

		public static void frame()
		{
			gframe++;
			gkeyup = gkeynext;
			gkeynext = null;
			foreach (Component comp in components(true))
				if (!comp.gstarted) { comp.gstarted = true; call(comp, "Start"); }
			foreach (Component comp in components(true))
				if (comp.gstarted && comp) call(comp, "Update");
			foreach (var co in gcoroutines.ToArray())
				if (!co.Item1) gcoroutines.Remove(co);
				else if (co.Item4 < gframe && Time.time >= co.Item3) { gcoroutines.Remove(co); resume(co.Item1, co.Item2); }
			foreach (var d in gdestroys.ToArray())
				if (Time.time >= d.Item2) { gdestroys.Remove(d); kill(d.Item1); }
			if (gloadlevel == null) return;
			string level = gloadlevel;
			gloadlevel = null;
			loadscene(level);
			frame();
		}

		public static void run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end; ) frame();
		}

		// the key is released on the next frame
		public static void keyup(KeyCode key) { gkeynext = key; }

		/// <summary>
		/// For the tests: every object goes, saved data and time start again.
		/// </summary>
		public static void reset()
		{
			foreach (GameObject go in gobjects.ToArray()) kill(go);
			gcoroutines.Clear();
			gdestroys.Clear();
			gframe = 0;
			gisquit = false;
			gloadlevel = null;
			gkeyup = gkeynext = null;
			PlayerPrefs.reset();
		}

		internal static void quit()
		{
			foreach (Component comp in components(false)) call(comp, "OnApplicationQuit");
			PlayerPrefs.Save();
			gisquit = true;
		}

		internal static void wakeall()
		{
			if (gloading) return;
			foreach (Component comp in components(true))
				if (!comp.gawake) { comp.gawake = true; call(comp, "Awake"); }
		}

		internal static void resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Console.WriteLine(owner.name + ": " + e.GetType().Name + ": " + e.Message);
				return;
			}
			// Anything yielded other than WaitForSeconds, a Coroutine included, waits one frame;
			// Unity waits for a yielded Coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			gcoroutines.Add(Tuple.Create(owner, routine, Time.time + (wait == null ? 0 : wait.gseconds), gframe));
		}

		internal static void destroy(Object obj, float t) { gdestroys.Add(Tuple.Create(obj, Time.time + t)); }

		static void kill(Object obj)
		{
			// No OnDestroy is called here, unlike Unity.
			obj.gdestroyed = true;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				((Component)obj).gameObject.gcomponents.Remove((Component)obj);
				return;
			}
			foreach (Transform child in go.transform) kill(child.gameObject);
			foreach (Component comp in go.gcomponents) comp.gdestroyed = true;
			go.transform.parent = null;
			gobjects.Remove(go);
		}

		static List<Component> components(bool activeonly)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in gobjects.ToArray())
				if (!activeonly || go.activeInHierarchy) list.AddRange(go.gcomponents);
			return list;
		}

		// Unity finds these by name, whatever their access; an error is logged and the loop goes on
		static void call(Component comp, string method)
		{
			try
			{
				// A Start that returns IEnumerator only has its iterator made and dropped, so its
				// body never runs; Unity runs such a Start as a coroutine.
				comp.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(comp, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(comp.name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
