// Stand-in for Unity's engine API (UnityEngine.dll): SceneManager — scenes registered by the host (EngineHost.RegisterScene)
// load at the start of a later frame; LoadSceneAsync holds at progress 0.9 while allowSceneActivation is false.
// Also the UnityEngine.UI and UnityEngine.Networking namespaces, which scripts import but use nothing from.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name { get; internal set; }
		public string path { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		static readonly List<AsyncOperation> queue = new List<AsyncOperation>();
		static Scene active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		/// <summary>The scene loads at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) {
			AsyncOperation op = Queue(sceneName);
			if (op != null) op.progress = 0.9f;
		}

		/// <summary>Progress rises over three frames to 0.9; the frame after it is there with allowSceneActivation, the scene loads.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) => Queue(sceneName);

		static AsyncOperation Queue(string sceneName) {
			string key = EngineHost.FindScene(sceneName);
			if (key == null) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			var op = new AsyncOperation { scene = key };
			queue.Add(op);
			return op;
		}

		/// <summary>Frame step (3).</summary>
		internal static void Process() {
			if (queue.Count == 0) return;
			AsyncOperation op = queue[0];
			if (op.progress < 0.9f || !op.allowSceneActivation) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
			queue.RemoveAt(0);
			int slash = op.scene.LastIndexOf('/');
			active = new Scene { name = op.scene.Substring(slash + 1), path = op.scene, buildIndex = EngineHost.SceneIndex(op.scene) };
			EngineHost.BuildScene(op.scene);
			op.progress = 1f;
			op.isDone = true;
			try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); } catch (Exception e) { EngineHost.Report(e); }
		}

		internal static void Reset() {
			queue.Clear();
			active = default;
			sceneLoaded = null;
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>Marker: the scripts import this namespace but use nothing from it.</summary>
	public static class UnityUIStandIn { }
}

namespace UnityEngine.Networking {
	/// <summary>Marker: the scripts import this namespace but use nothing from it.</summary>
	public static class UnityNetworkingStandIn { }
}
