// Stand-in for the Facebook SDK for Unity: Init and ActivateApp are recorded and printed ("[facebook] ...").
// The initialized state is a hidden "~Facebook" object, so a world reset starts uninitialized.
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB {
		static GameObject initialized;

		public static bool IsInitialized => initialized != null;

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null) {
			EngineHost.Print("[facebook] init");
			if (initialized == null) {
				initialized = new GameObject("~Facebook");
				initialized.hideFlags = HideFlags.HideAndDontSave;
				Object.DontDestroyOnLoad(initialized);
			}
			onInitComplete?.Invoke();
		}

		public static void ActivateApp() { EngineHost.Print("[facebook] activate app"); }
	}
}
