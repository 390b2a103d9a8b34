// Stand-in for the game engine (namespaces UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement):
// only the members that the scripts call, plus Engine, the engine's own part that the example needs
// (scenes registered by name, frames of a fixed 1/60 s, key presses). What the phone or a service
// would do for the player is printed as one line through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string loading;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frames;

		public static void Press(KeyCode key) {
			pressed.Add(key);
		}

		// One frame: triggers, then Update and OnGUI on every object; a scene asked for is loaded at
		// its end (Awake, Start, then OnLevelWasLoaded on all its objects).
		public static void Frame() {
			Time.time = ++frames / 60f;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			Triggers();
			Send("Update");
			Send("OnGUI");
			if (loading != null) {
				objects = new List<GameObject>();
				touching.Clear();
				scenes[loading]();
				loading = null;
				Send("Awake");
				Send("Start");
				Send("OnLevelWasLoaded");
			}
		}

		static void Send(string message) {
			foreach (GameObject o in objects.ToArray()) {
				o.SendMessage(message);
			}
		}

		// A box entering a trigger box of the same kind sends OnTriggerEnter (OnTriggerEnter2D) to both.
		static void Triggers() {
			Collider[] all = objects.SelectMany(o => o.GetComponents<Collider>()).ToArray();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					bool inside = a.GetType() == b.GetType() && (a.isTrigger || b.isTrigger)
						&& Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x
						&& Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y
						&& Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
					if (!inside) {
						touching.Remove((a, b));
					}
					else if (touching.Add((a, b))) {
						string message = a is Collider2D ? "OnTriggerEnter2D" : "OnTriggerEnter";
						a.gameObject.SendMessage(message, b);
						b.gameObject.SendMessage(message, a);
					}
				}
			}
		}
	}

	public class GameObject {
		public string name;
		public Transform transform = new Transform();
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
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

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		// Calls the named method, public or private, on each script of the object; false when none has it.
		public bool SendMessage(string methodName, object value = null) {
			// Unity's SendMessage returns void and by default logs an error when no script has the
			// method; this one returns false quietly.
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
					received = true;
				}
			}
			return received;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}
	}

	public class MonoBehaviour : Component {
		// Coroutines run through at once.
		public void StartCoroutine(IEnumerator routine) {
			// Unity resumes a coroutine after each yield on later frames; here every step runs
			// before StartCoroutine returns.
			while (routine.MoveNext()) {
			}
		}
	}

	public class Transform {
		public Vector3 position;

		public void Translate(Vector3 translation) {
			position = position + translation;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target + current * -1;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite {
		public string name;
	}

	public class Texture2D {
	}

	public class WaitForEndOfFrame {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Canvas : Component {
		public bool enabled = true;
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			// Unity clears isPlaying when the clip ends; here it stays true after Play.
			isPlaying = true;
		}
	}

	// A box: the size is centred on the object's position.
	public class Collider : Component {
		/// <summary>
		/// Unity's Collider has no size, only BoxCollider has one; here every collider is a box.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	/// <summary>
	/// In Unity Collider2D does not derive from Collider; here it does, so
	/// GetComponent&lt;Collider&gt; also finds 2D boxes.
	/// </summary>
	public class Collider2D : Collider {
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Fixed at 1/60 s, unlike Unity, where it is the measured length of the last frame.
		/// </summary>
		public static readonly float deltaTime = 1 / 60f;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory for the process only, unlike Unity, which saves prefs across runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static float GetFloat(string key) {
			return prefs.TryGetValue(key, out object value) && value is float f ? f : 0;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value) {
			prefs[key] = value;
		}

		public static void DeleteAll() {
			prefs.Clear();
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p) {
			return (float)Math.Pow(f, p);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp01(float value) {
			return Math.Clamp(value, 0f, 1f);
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Screen {
		public static int sleepTimeout;
		/// <summary>
		/// Fixed sizes, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	// The renderer: draws nothing.
	public static class GUI {
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;

		public static void DrawTexture(Rect position, Texture2D image) {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Debug.Log("Vibrate");
		}
	}

	public static class Application {
		public static void Quit() {
			Debug.Log("Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("Open URL " + url);
		}
	}

	// The social platform: no sign-in service is here, so sign-in fails; reports are printed and kept nowhere.
	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("Score " + score + " reported to " + board);
			callback(false);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Progress " + progress + "% reported to " + achievementID);
			callback(false);
		}

		public static void ShowLeaderboardUI() {
			Debug.Log("Leaderboard list shown");
		}

		public static void ShowAchievementsUI() {
			Debug.Log("Achievements list shown");
		}
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) {
			Debug.Log("Sign-in asked");
			callback(false);
		}
	}

	// The phone's Java side: each object keeps the calls made on it; startActivity prints what it is handed.
	public class AndroidJavaObject {
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className) {
		}

		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "startActivity") {
				Debug.Log("startActivity " + args[0]);
			}
		}

		public override string ToString() {
			return string.Join(" ", calls);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		// A static field is named by itself; an object field is a new object.
		public T GetStatic<T>(string fieldName) {
			return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			AndroidJavaObject result = new AndroidJavaObject(methodName);
			result.Call(methodName, args);
			return (T)(object)result;
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
		public Color color;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.loading = sceneName;
		}
	}
}
