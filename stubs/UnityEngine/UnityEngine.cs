// Stand-in for the Unity engine, which is not on these machines: not the engine, only the members
// that the game's scripts call, and the little that the start needs to set a scene up and let frames
// pass (Engine). What a player would see or hear is printed as a line, so the console is the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed, kept;

		// Unity's objects read as false when null or destroyed.
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public static void DontDestroyOnLoad (Object o) {
			o.kept = true;
		}

		internal void Set<T> (ref T field, T value, string what) {
			field = value;
			if (!Engine.SettingUp) {
				Console.WriteLine (name + ": " + what + " " + value);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			Set (ref active, value, "active");
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		// Awake runs as the component is added.
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.name = name;
			c.gameObject = this;
			components.Add (c);
			c.Call ("Awake");
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T> ();
		}

		// Finds a method by its name, private ones too, as the engine does for Awake, Start, Update
		// and Invoke.
		internal void Call (string method) {
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled { get { return on; } set { Set (ref on, value, "enabled"); } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, -1f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	public class Transform : Component {
		Vector3 scale = Vector3.one;
		public Vector3 localScale { get { return scale; } set { Set (ref scale, value, "localScale"); } }
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public record struct Color (float r, float g, float b, float a) {
		public override string ToString () { return "(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Animator : Behaviour {
		public void SetTrigger (string name) {
			Console.WriteLine (this.name + ": trigger " + name);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public AudioClip clip;

		public void Play () {
			Console.WriteLine (name + ": play" + (clip ? " " + clip.name : "") + (mute ? " (muted)" : "") + (AudioListener.pause ? " (paused)" : ""));
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Rigidbody : Component {
		public float drag;
	}

	// Kept for the life of the process, as the saved data outlives the scenes.
	public static class PlayerPrefs {
		static Dictionary<string, object> saved = new Dictionary<string, object> ();

		public static int GetInt (string key) { return saved.GetValueOrDefault (key) is int i ? i : 0; }
		public static string GetString (string key) { return saved.GetValueOrDefault (key) as string ?? ""; }
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static bool HasKey (string key) { return saved.ContainsKey (key); }
		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Mathf {
		public static int Abs (int value) { return Math.Abs (value); }
		public static int Clamp (int value, int min, int max) { return Math.Clamp (value, min, max); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	/// <summary>
	/// The stand-in's own frame loop, for the start: Wait lets frames pass, SetUpScene builds the
	/// objects of the scene of a name.
	/// </summary>
	public static class Engine {
		const float FrameTime = 0.02f;
		public static Action<string> SetUpScene;
		internal static bool SettingUp;
		internal static string sceneToLoad;
		internal static double now;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		public static void Wait (float seconds) {
			for (int frames = Math.Max (1, (int)Math.Round (seconds / FrameTime)); frames > 0; frames--) {
				Frame ();
			}
		}

		// One frame: a requested scene loads, time moves on by the scaled frame time, Start runs once
		// before a component's first frame, Update every frame, then the invokes that fell due.
		static void Frame () {
			if (sceneToLoad != null) {
				LoadNow ();
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in live.Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			live.ForEach (b => b.Call ("Update"));
			foreach (Invocation i in invokes.Where (i => i.due <= now + 1e-6).ToList ()) {
				if (i.repeat < 0) {
					invokes.Remove (i);
				} else {
					i.due += i.repeat;
				}
				i.target.Call (i.method);
			}
		}

		// The scene being left is destroyed with its invokes, but for what DontDestroyOnLoad kept.
		static void LoadNow () {
			string scene = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject o in objects.Where (o => !o.kept)) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.RemoveAll (o => o.destroyed);
			invokes.RemoveAll (i => i.target.destroyed);
			SettingUp = true;
			SetUpScene (scene);
			SettingUp = false;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		Color shown = new Color (1, 1, 1, 1);
		float fill = 1f;
		public Color color { get { return shown; } set { Set (ref shown, value, "color"); } }
		public float fillAmount { get { return fill; } set { Set (ref fill, value, "fillAmount"); } }
	}

	public class Text : Behaviour {
		string shown = "";
		public string text { get { return shown; } set { Set (ref shown, value, "text"); } }
	}

	public class Scrollbar : Behaviour {
		float shown;
		public float value { get { return shown; } set { Set (ref shown, value, "value"); } }
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// The scene loads on the next frame.
		public static void LoadScene (string sceneName) {
			Console.WriteLine ("SceneManager: LoadScene " + sceneName);
			Engine.sceneToLoad = sceneName;
		}
	}
}
