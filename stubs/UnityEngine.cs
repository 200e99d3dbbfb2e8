// Stand-in for the Unity engine (UnityEngine): the members the scripts call, behaving as the engine does, and
// Engine, the player's loop that the example drives: scenes, the messages Awake, OnEnable, Start and Update,
// Invoke and frames. Nothing is drawn, simulated or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}

		public static Object Instantiate (Object original) {
			// Returns a new empty object named after the original, whatever the original's type,
			// with none of its components. Unity instead clones the object together with its
			// components.
			return new GameObject (original.name + "(Clone)");
		}
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component> ();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		// an asset, as Resources.Load gives it: in no scene
		GameObject () {
			transform = AddComponent<Transform> ();
		}

		public GameObject (string name) : this () {
			this.name = name;
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Engine.Refresh ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			Engine.Refresh ();
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it sends nothing here, while Unity sends OnEnable or OnDisable at
		/// once. In this stub OnEnable waits for the next SetActive or AddComponent.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, live, started;

		public static void print (object message) {
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time) {
			Engine.Invoke (this, methodName, time);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		// positions and rotations are world ones: a child does not move with its parent
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public void LookAt (Transform target) {
			double x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			rotation.eulerAngles = new Vector3 ((float)(-Math.Atan2 (y, Math.Sqrt (x * x + z * z)) * 180 / Math.PI), (float)(Math.Atan2 (x, z) * 180 / Math.PI), 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
	}

	// held by its Euler angles in degrees: turned about y, then x, then z
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) {
			this.r = r; this.g = g; this.b = b; a = 1;
		}
	}

	public class Material : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		bool playing;
		public bool isPlaying { get { return playing && enabled; } }

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}

	public class Animator : Behaviour {
	}

	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.key == key;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Mathf {
		public static float SmoothStep (float from, float to, float t) {
			t = Math.Clamp (t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientSkyColor;
	}

	public static class Resources {
		// the placeholder in Resources beside the build, as an asset of that type
		public static Object Load (string path, Type systemTypeInstance) {
			if (Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*").Length == 0) {
				return null;
			}
			var asset = (Object)Activator.CreateInstance (systemTypeInstance, true);
			asset.name = path;
			return asset;
		}
	}

	// held in memory for the run
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.TryGetValue (key, out var value) && value is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return prefs.TryGetValue (key, out var value) && value is float f ? f : defaultValue;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Application {
		// this machine's
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return Array.IndexOf (Engine.scenes, Engine.scene); } }

		public static void LoadLevel (string name) {
			Engine.next = name;
		}

		public static void LoadLevel (int index) {
			Engine.next = Engine.scenes [index];
		}

		// no browser or store here
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static string[] scenes;
		public static Action<string> build;
		public static string scene, next;
		public static KeyCode key;
		public static bool quit;
		static bool loading;
		static double clock;
		static List<(double at, MonoBehaviour script, MethodInfo method)> invokes = new List<(double, MonoBehaviour, MethodInfo)> ();
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (var script in Scripts ().Where (s => !s.started && Live (s))) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (var script in Scripts ().Where (s => s.started)) {
				if (Live (script)) {
					Send (script, "Update");
				}
			}
			foreach (var due in invokes.Where (i => i.at <= clock).OrderBy (i => i.at).ToList ()) {
				invokes.Remove (due);
				Call (due.script, due.method);
			}
			Load ();
		}

		// at the end of the frame: every object of the scene goes and the next one is built
		public static void Load () {
			if (next == null) {
				return;
			}
			scene = next;
			next = null;
			objects.Clear ();
			invokes.Clear ();
			loading = true;
			build (scene);
			loading = false;
			Refresh ();
		}

		public static void Call (object target, MethodInfo method, params object[] args) {
			try {
				method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Invoke (MonoBehaviour script, string name, float time) {
			var method = script.GetType ().GetMethod (name, flags);
			if (method == null) {
				Debug.Log ("Trying to Invoke method: " + script.GetType ().Name + "." + name + " couldn't be called.");
			} else {
				invokes.Add ((clock + time, script, method));
			}
		}

		// Awake once and OnEnable when a script is first live, OnEnable again each time it comes back
		internal static void Refresh () {
			if (loading) {
				return;
			}
			foreach (var script in Scripts ()) {
				bool live = Live (script);
				if (live && !script.awake) {
					script.awake = true;
					Send (script, "Awake");
				}
				if (live && !script.live) {
					script.live = true;
					Send (script, "OnEnable");
				} else if (!live) {
					// OnDisable is never sent in this stub, unlike Unity, which sends it when a
					// script stops being enabled and active.
					script.live = false;
				}
			}
		}

		static List<MonoBehaviour> Scripts () {
			return objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static bool Live (MonoBehaviour script) {
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		static void Send (MonoBehaviour script, string message) {
			var method = script.GetType ().GetMethod (message, flags);
			if (method != null) {
				Call (script, method);
			}
		}
	}
}
