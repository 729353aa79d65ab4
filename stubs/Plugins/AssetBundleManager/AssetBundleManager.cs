// Stand-in for Unity's AssetBundleManager sample scripts (namespace AssetBundles): bundles are downloaded through WWW from
// RESOURCE_URL/<platform>/ into a cache under persistentDataPath ("AssetBundles/<name>") and opened with UnityEngine.AssetBundle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles {
	public class LoadedAssetBundle {
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount = 1;

		public LoadedAssetBundle(AssetBundle assetBundle) { m_AssetBundle = assetBundle; }
	}

	/// <summary>A load the caller runs with StartCoroutine; error is set when it failed.</summary>
	public class AssetBundleLoadOperation : IEnumerator {
		readonly IEnumerator mRun;
		public string error;
		public UnityEngine.Object asset;

		internal AssetBundleLoadOperation(Func<AssetBundleLoadOperation, IEnumerator> run) { mRun = run(this); }

		public object Current => mRun.Current;
		public bool MoveNext() { return mRun.MoveNext(); }
		public void Reset() { }
	}

	public static class Utility {
		public static string GetPlatformName() { return "Android"; }
	}

	public static class AssetBundleManager {
		static readonly Dictionary<string, LoadedAssetBundle> mLoaded = new Dictionary<string, LoadedAssetBundle>();

		public static string BaseDownloadingURL { get; set; }

		static string CacheFolder => Path.Combine(Application.persistentDataPath, "AssetBundles");

		public static void SetAssetBundleServer() {
			BaseDownloadingURL = ServerSettingManager.Instance.Setting["RESOURCE_URL"] + "/" + Utility.GetPlatformName() + "/";
		}

		/// <summary>No manifest is loaded here: nothing to wait for.</summary>
		public static AssetBundleLoadOperation Initialize() { return null; }

		/// <summary>Downloads the bundle unless it is in the cache, then opens it.</summary>
		public static AssetBundleLoadOperation LoadAssetBundle(string assetBundleName) {
			return new AssetBundleLoadOperation(op => Download(op, assetBundleName));
		}

		static IEnumerator Download(AssetBundleLoadOperation op, string name) {
			string path = Path.Combine(CacheFolder, name);
			if (!File.Exists(path)) {
				WWW www = new WWW(BaseDownloadingURL + name);
				yield return www;
				if (www.error != null) { op.error = www.error; yield break; }
				Directory.CreateDirectory(CacheFolder);
				File.WriteAllBytes(path, www.bytes);
			}
			mLoaded[name] = new LoadedAssetBundle(AssetBundle.LoadFromFile(path));
		}

		public static void UnloadAssetBundle(string assetBundleName) {
			if (mLoaded.TryGetValue(assetBundleName, out LoadedAssetBundle loaded)) {
				mLoaded.Remove(assetBundleName);
				if (loaded.m_AssetBundle != null) loaded.m_AssetBundle.Unload(false);
			}
		}

		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error) {
			error = null;
			return mLoaded.TryGetValue(assetBundleName, out LoadedAssetBundle loaded) && loaded.m_AssetBundle != null ? loaded : null;
		}

		public static AssetBundleLoadOperation LoadAssetAsync(string assetBundleName, string assetName, Type type) {
			return new AssetBundleLoadOperation(op => LoadAssetRun(op, assetBundleName, assetName, type));
		}

		static IEnumerator LoadAssetRun(AssetBundleLoadOperation op, string bundleName, string assetName, Type type) {
			LoadedAssetBundle loaded = GetLoadedAssetBundle(bundleName, out op.error);
			if (loaded != null) op.asset = loaded.m_AssetBundle.LoadAsset(assetName, type);
			else op.error = "AssetBundle " + bundleName + " is not loaded";
			yield break;
		}

		/// <summary>
		/// The asset from the downloaded bundle whose name without its "_version" part is bundleName ("locale_1.jap" answers
		/// "locale.jap"; the newest file wins when several versions are cached), or null.
		/// </summary>
		public static object LoadAsset(string bundleName, string assetName) {
			if (!Directory.Exists(CacheFolder)) return null;
			string found = null;
			foreach (string file in Directory.GetFiles(CacheFolder))
				if (KeyOf(Path.GetFileName(file)) == bundleName && (found == null || File.GetLastWriteTimeUtc(file) > File.GetLastWriteTimeUtc(found)))
					found = file;
			if (found == null) return null;
			AssetBundle bundle = AssetBundle.LoadFromFile(found);
			if (bundle == null) return null;
			UnityEngine.Object asset = bundle.LoadAsset(assetName);
			bundle.Unload(false);
			return asset;
		}

		/// <summary>The key VersionManager gives a bundle name: "hero_3.hd" -> "hero.hd".</summary>
		static string KeyOf(string fileName) {
			string[] parts = fileName.Split('.');
			int cut = parts[0].LastIndexOf('_');
			if (cut < 0) return null;
			string key = parts[0].Substring(0, cut);
			return parts.Length > 1 ? key + "." + parts[1] : key;
		}
	}
}
