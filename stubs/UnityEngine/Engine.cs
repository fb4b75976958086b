// Stands in for Unity here: the frame loop, scene loading, time, input and the small static
// classes that the game's scripts call. Not Unity's code; written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// Unity's part of a frame: Starts, Updates, coroutines, then destruction and scene loads.
	public static class Engine
	{
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static string pendingLoad;
		static bool building;

		// Something is still moving: a load, a coroutine, a destruction or an animation.
		public static bool Busy
		{
			get {
				return Application.isShowingSplashScreen || pendingLoad != null || asyncLoads.Count > 0 || coroutines.Count > 0 || destroyQueue.Count > 0
					|| Behaviours<Animation>().Any(a => a.isPlaying);
			}
		}

		static IEnumerable<T> Behaviours<T>() where T : Behaviour
		{
			return GameObject.SceneObjects().SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToList();
		}

		public static void Step()
		{
			Time.frameCount++;
			List<MonoBehaviour> scripts = Behaviours<MonoBehaviour>().ToList();
			StartAll(scripts);
			foreach (MonoBehaviour b in scripts.Where(b => b && b.enabled && b.gameObject.activeInHierarchy)) {
				b.Call("Update");
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToList()) {
				if (!c.Key || !c.Value.MoveNext()) {
					coroutines.Remove(c);
				}
			}
			Input.EndFrame();
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (Object o in destroyQueue.ToList()) {
				DestroyNow(o);
			}
			destroyQueue.Clear();
			foreach (AsyncOperation op in asyncLoads.Where(op => op.allowSceneActivation).ToList()) {
				asyncLoads.Remove(op);
				op.isDone = true;
				pendingLoad = op.sceneName;
			}
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (o.destroyed) {
				return;
			}
			if (g == null) {
				o.destroyed = true;
				return;
			}
			foreach (GameObject d in GameObject.Tree(g).ToList()) {
				foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().Where(b => b.awoken)) {
					b.Call("OnDestroy");
				}
			}
			if (g.transform.parent != null) {
				g.transform.parent.children.Remove(g.transform);
			} else if (g.scene != null) {
				g.scene.roots.Remove(g);
			}
			Mark(g);
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children) {
				Mark(child.gameObject);
			}
		}

		// The old scene is destroyed while it is still the active one, then the new one is built,
		// then its Awakes and Starts run.
		static void Load(string name)
		{
			if (!SceneManager.builders.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			DestroyScene();
			coroutines.Clear();
			SceneManager.active = new Scene { name = name };
			building = true;
			try {
				SceneManager.builders[name]();
			} finally {
				building = false;
			}
			foreach (GameObject root in SceneManager.active.roots.ToList()) {
				Awaken(root);
			}
			StartAll(Behaviours<MonoBehaviour>());
		}

		// Start runs once, before a script's first Update.
		static void StartAll(IEnumerable<MonoBehaviour> scripts)
		{
			foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
		}

		static void DestroyScene()
		{
			foreach (GameObject root in SceneManager.GetActiveScene().roots.ToList()) {
				DestroyNow(root);
			}
		}

		// Awake for the scripts of an active object once it is in the loaded scene.
		internal static void Awaken(GameObject g)
		{
			if (building || g.Scene != SceneManager.active || !g.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in GameObject.Tree(g).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
			}
		}

		// Quitting destroys the scene, which calls OnDestroy, then saves PlayerPrefs, as Unity does.
		public static void Quit()
		{
			DestroyScene();
			PlayerPrefs.Save();
		}

		// A clean start for a test: no scene, no saved prefs, frame zero.
		public static void Reset()
		{
			SceneManager.active = new Scene();
			destroyQueue.Clear();
			coroutines.Clear();
			asyncLoads.Clear();
			pendingLoad = null;
			Time.frameCount = 0;
			PlayerPrefs.Open(null);
		}
	}

	public static class Time
	{
		public static int frameCount;
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return frameCount * deltaTime; } }
	}

	// The player sets the mouse frame by frame.
	public static class Input
	{
		static bool down, up, held;
		public static Vector3 mousePosition;

		public static void Press(Vector3 position)
		{
			mousePosition = position;
			down = held = true;
		}

		public static void Release(Vector3 position)
		{
			mousePosition = position;
			up = true;
			held = false;
		}

		internal static void EndFrame()
		{
			down = up = false;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public static class Application
	{
		// The engine's splash shows for the first second of frames.
		public static bool isShowingSplashScreen { get { return Time.time < 1f; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class AsyncOperation
	{
		internal string sceneName;
		public bool allowSceneActivation = true;
		public bool isDone;
	}
}

namespace UnityEngine.SceneManagement
{
	public class Scene
	{
		public string name = "";
		internal List<GameObject> roots = new List<GameObject>();

		public GameObject[] GetRootGameObjects()
		{
			return roots.ToArray();
		}
	}

	public static class SceneManager
	{
		// The player registers a builder for each scene, as Unity's build settings list them.
		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static Scene active = new Scene();

		public static Scene GetActiveScene()
		{
			return active;
		}

		// Takes effect at the end of the frame.
		public static void LoadScene(string name)
		{
			Engine.pendingLoad = name;
		}

		// Loads only once allowSceneActivation is true.
		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			Engine.asyncLoads.Add(op);
			return op;
		}
	}
}
