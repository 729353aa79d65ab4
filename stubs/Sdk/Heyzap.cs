// Stand-in for the Heyzap ads SDK: records and prints ("[ads] ...") what it is asked and calls back on later frames the way
// the SDK does. No ad is shown or paid for. The SDK state lives on a hidden "~Heyzap" object, so a world reset starts it fresh.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap {
	/// <summary>Frames between a request and its callbacks.</summary>
	internal static class HZFrames {
		public const int Available = 1, Show = 1, Finish = 30, BannerLoaded = 1, NetworkReady = 1;
	}

	internal class HeyzapHost : MonoBehaviour {
		internal class AdKind {
			public string name;
			public bool available, fetching, showing;
			public Action<string, string> listener;
		}

		internal readonly AdKind interstitial = new AdKind { name = "interstitial" };
		internal readonly AdKind video = new AdKind { name = "video" };
		internal readonly AdKind banner = new AdKind { name = "banner" };
		internal HeyzapAds.NetworkCallbackListener networkListener;
		internal string bannerPosition;
		readonly List<(int frame, Action call)> pending = new List<(int, Action)>();

		static HeyzapHost host;

		internal static HeyzapHost Get {
			get {
				if (host == null) {
					GameObject go = new GameObject("~Heyzap");
					go.hideFlags = HideFlags.HideAndDontSave;
					DontDestroyOnLoad(go);
					host = go.AddComponent<HeyzapHost>();
				}
				return host;
			}
		}

		internal void Later(int frames, Action call) { pending.Add((Time.frameCount + frames, call)); }

		internal void Report(AdKind kind, string state) {
			if (state != "available") EngineHost.Print("[ads] " + kind.name + ": " + state);
			kind.listener?.Invoke(state, "default");
		}

		internal void Fetch(AdKind kind) {
			EngineHost.Print("[ads] fetch " + kind.name);
			// Every fetch turns available one frame later. This stub never reports a failed fetch,
			// which the SDK can do when no ad loads.
			if (kind.available || kind.fetching) return;
			kind.fetching = true;
			Later(HZFrames.Available, () => { kind.fetching = false; kind.available = true; Report(kind, "available"); });
		}

		internal void Show(AdKind kind, string finish) {
			EngineHost.Print("[ads] show " + kind.name);
			if (!kind.available || kind.showing) { Later(HZFrames.Show, () => Report(kind, "failed")); return; }
			kind.showing = true;
			Later(HZFrames.Show, () => Report(kind, "show"));
			Later(HZFrames.Show + HZFrames.Finish, () => { kind.showing = false; kind.available = false; Report(kind, finish); });
		}

		void Update() {
			foreach (var p in pending.ToArray())
				if (p.frame <= Time.frameCount) { pending.Remove(p); p.call(); }
		}
	}

	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public delegate void NetworkCallbackListener(string network, string callback);

		/// <summary>Once the network is ready, on a later frame, the network listener hears of it.</summary>
		public static void Start(string publisherKey, int options) {
			// The publisher key is only printed; no SDK is started and no network is contacted.
			EngineHost.Print("[ads] start " + publisherKey);
			HeyzapHost host = HeyzapHost.Get;
			host.Later(HZFrames.NetworkReady, () => host.networkListener?.Invoke("heyzap", "initialized"));
		}

		public static void SetNetworkCallbackListener(NetworkCallbackListener listener) { HeyzapHost.Get.networkListener = listener; }
		/// <summary>
		/// This stub only prints, where the SDK opens its mediation test suite screen.
		/// </summary>
		public static void ShowMediationTestSuite() { EngineHost.Print("[ads] mediation test suite"); }
		public static void ShowDebugLogs() { EngineHost.Print("[ads] debug logs on"); }
	}

	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void Fetch() { HeyzapHost.Get.Fetch(HeyzapHost.Get.interstitial); }
		/// <summary>"show" next frame, then "hide"; "failed" when nothing is available.</summary>
		public static void Show() { HeyzapHost.Get.Show(HeyzapHost.Get.interstitial, "hide"); }
		public static bool IsAvailable() { return HeyzapHost.Get.interstitial.available && !HeyzapHost.Get.interstitial.showing; }
		public static void SetDisplayListener(AdDisplayListener listener) { HeyzapHost.Get.interstitial.listener = listener == null ? null : new Action<string, string>(listener); }
	}

	/// <summary>
	/// A shown rewarded video always ends complete here, unlike the SDK, which can also report an
	/// incomplete result when the viewer skips it.
	/// </summary>
	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void Fetch() { HeyzapHost.Get.Fetch(HeyzapHost.Get.video); }
		/// <summary>"show" next frame, then "incentivized_result_complete"; "failed" when nothing is available.</summary>
		public static void Show() { HeyzapHost.Get.Show(HeyzapHost.Get.video, "incentivized_result_complete"); }
		public static bool IsAvailable() { return HeyzapHost.Get.video.available && !HeyzapHost.Get.video.showing; }
		public static void SetDisplayListener(AdDisplayListener listener) { HeyzapHost.Get.video.listener = listener == null ? null : new Action<string, string>(listener); }
	}

	public class HZBannerShowOptions {
		public string Position = "bottom";
	}

	public static class HZBannerAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		/// <summary>Shows the banner; "loaded" on a later frame.</summary>
		public static void ShowWithOptions(HZBannerShowOptions options) {
			HeyzapHost h = HeyzapHost.Get;
			h.bannerPosition = options?.Position ?? "bottom";
			h.banner.showing = true;
			EngineHost.Print("[ads] show banner " + h.bannerPosition);
			h.Later(HZFrames.BannerLoaded, () => { if (h.banner.showing) h.Report(h.banner, "loaded"); });
		}

		public static void Destroy() {
			HeyzapHost.Get.banner.showing = false;
			EngineHost.Print("[ads] destroy banner");
		}

		public static void SetDisplayListener(AdDisplayListener listener) { HeyzapHost.Get.banner.listener = listener == null ? null : new Action<string, string>(listener); }

		/// <summary>A 1080x150 banner (pixels, top-left origin) while shown.</summary>
		public static bool GetCurrentBannerDimensions(ref Rect banner) {
			HeyzapHost h = HeyzapHost.Get;
			if (!h.banner.showing) return false;
			// The width stays 1080 whatever the screen size, where the SDK gives the banner's real
			// frame.
			banner = new Rect(0, h.bannerPosition == "top" ? 0 : Screen.height - 150, 1080, 150);
			return true;
		}
	}
}
