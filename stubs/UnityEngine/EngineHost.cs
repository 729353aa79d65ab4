// Stand-in for Unity's engine API (UnityEngine.dll): EngineHost is the stand-in's own host-only side (not Unity API) —
// the world of live objects, scene and prefab registration, and the frame loop that the Unity player would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class EngineHost {
		/// <summary>Real seconds per frame.</summary>
		public static float FrameStep = 1f / 60f;
		/// <summary>Application.persistentDataPath.</summary>
		public static string DataPath = Path.Combine(Path.GetTempPath(), "climber-data");
		/// <summary>When set (e.g. "http://127.0.0.1:5123"), WWW sends https://HOST/PATH to ServerUrl + "/HOST/PATH".</summary>
		public static string ServerUrl;
		/// <summary>The folder Resources reads text assets from.</summary>
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static SystemLanguage SystemLanguage = SystemLanguage.English;
		/// <summary>Every line printed by the stand-ins ("[url] ...", "[sound] ...", "[share] ...", "[quit]", ...).</summary>
		public static readonly List<string> Records = new List<string>();
		/// <summary>Also receives each record; null = quiet.</summary>
		public static Action<string> Output;
		/// <summary>Receives Debug lines while Debug.unityLogger.logEnabled; null = dropped (still kept in DebugRecords).</summary>
		public static Action<string> DebugOutput;
		public static readonly List<string> DebugRecords = new List<string>();
		/// <summary>Exceptions thrown by scripts called from the engine (also logged with Debug.LogException, as Unity does).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>(), assets = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Component> deferred = new List<Component>();
		internal static bool building, assetMode;
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();

		public static void Print(string line) {
			Records.Add(line);
			Output?.Invoke(line);
		}

		/// <summary>build() creates the scene's objects; their Awake/OnEnable run when it returns.</summary>
		public static void RegisterScene(string name, Action build) {
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		/// <summary>Resources.Load(path) builds the prefab once, as an asset (never awake, not found, not destroyed by scene loads).</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) {
			prefabs[path] = build;
			prefabAssets.Remove(path);
		}

		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void Tap(Vector3 screenPos) => Input.Tap(screenPos);

		/// <summary>OnApplicationPause(paused) to every active and enabled script, at once.</summary>
		public static void SendApplicationPause(bool paused) {
			for (int i = 0; i < all.Count; i++)
				if (all[i] is MonoBehaviour m && m.awoken && m.isActiveAndEnabled) Messages.Send(m, "OnApplicationPause", _ => paused);
		}

		public static void RunSeconds(float seconds) => Step((int)Math.Round(seconds / FrameStep));

		public static void Step(int frames = 1) {
			for (int f = 0; f < frames; f++) Frame();
		}

		static void Frame() {
			WWW.CompletePending();
			Time.Advance(FrameStep);
			Input.BeginFrame();
			SceneManager.Process();
			for (int i = 0; i < all.Count; i++) {
				if (!(all[i] is MonoBehaviour m) || m.started || !m.awoken || !m.isActiveAndEnabled || DestroyPending(m)) continue;
				m.started = true;
				Messages.Msg start = Messages.Find(m.GetType(), "Start");
				if (start != null && Messages.Call(m, start, null) is IEnumerator routine && m.isActiveAndEnabled) m.StartCoroutine(routine);
			}
			for (int i = 0; i < all.Count; i++)
				if (all[i] is MonoBehaviour m && m.started && m.isActiveAndEnabled) Messages.Send(m, "Update");
			Coroutine.ResumeAll();
			for (int i = 0; i < all.Count; i++)
				if (all[i] is Animator a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			Triggers2D.Step();
			GUI.BeginFrame();
			for (int i = 0; i < all.Count; i++)
				if (all[i] is MonoBehaviour m && m.started && m.isActiveAndEnabled) Messages.Send(m, "OnGUI");
			Application.WriteScreenshots();
			while (toDestroy.Count > 0) {
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) Lifecycle.DestroyNow(o);
			}
			Input.EndFrame();
			all.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => c.finished);
		}

		/// <summary>An object destroyed in Awake gets no Start (Unity removes it before).</summary>
		static bool DestroyPending(Component c) {
			if (c.pendingDestroy) return true;
			for (Transform t = c.transform; t is not null; t = t.m_Parent) if (t.m_GameObject.pendingDestroy) return true;
			return false;
		}

		/// <summary>
		/// A fresh world: every object destroyed at once without messages (assets too), no active scene, Time, Input, Screen,
		/// Random(seed), records and sceneLoaded handlers reset. Registered scenes and prefabs are kept (prefabs rebuilt when loaded).
		/// </summary>
		public static void Reset(int seed = 0) {
			foreach (GameObject g in objects) Kill(g);
			foreach (GameObject g in assets) Kill(g);
			objects.Clear(); assets.Clear(); all.Clear(); toDestroy.Clear(); coroutines.Clear(); deferred.Clear(); prefabAssets.Clear();
			building = assetMode = false;
			WWW.pending.Clear();
			Resources.Reset();
			SceneManager.Reset();
			Application.Reset();
			Time.Reset();
			Input.Reset();
			Triggers2D.Reset();
			GUI.BeginFrame();
			Screen.width = 1080;
			Screen.height = 1920;
			Random.InitState(seed);
			Records.Clear(); DebugRecords.Clear(); Errors.Clear();
			Debug.unityLogger.logEnabled = true;
		}

		static void Kill(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
		}

		internal static void RegisterObject(GameObject go) {
			go.isAsset = assetMode;
			(assetMode ? assets : objects).Add(go);
		}

		internal static void RegisterComponent(Component c) { if (!c.m_GameObject.isAsset) all.Add(c); }

		internal static void Report(Exception e) {
			Errors.Add(e);
			Debug.LogException(e);
		}

		internal static string FindScene(string name) {
			if (scenes.ContainsKey(name)) return name;
			return sceneNames.Find(n => n.EndsWith("/" + name));
		}

		internal static int SceneIndex(string name) => sceneNames.IndexOf(name);

		/// <summary>Destroys every live root object not kept by DontDestroyOnLoad, runs the builder, then Awake/OnEnable.</summary>
		internal static void BuildScene(string name) {
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.m_Parent is null && !g.dontDestroy) Lifecycle.DestroyNow(g);
			building = true;
			deferred = new List<Component>();
			try { scenes[name](); } catch (Exception e) { Report(e); } finally { building = false; }
			List<Component> woken = deferred;
			deferred = new List<Component>();
			Lifecycle.Wake(woken);
		}

		internal static GameObject LoadPrefab(string path) {
			if (prefabAssets.TryGetValue(path, out GameObject go) && !go.destroyed) return go;
			if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			bool was = assetMode;
			assetMode = true;
			try { go = build(); } catch (Exception e) { Report(e); go = null; } finally { assetMode = was; }
			if (go is not null) prefabAssets[path] = go;
			return go;
		}
	}
}
