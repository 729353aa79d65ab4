/*
 * Decides which asset bundles to download by comparing a master version JSON fetched from the
 * server with a copy saved in persistent data, downloads the missing ones, and builds a lookup of
 * the entries. initAssetbundle drives the flow: read the local file, run VersionCheck, choose the
 * pending list, then run DownloadAssetBundle. IsCompleteCheckAssetBundle is cleared at the start
 * and set once the dictionary is built, so callers poll it to wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.IO;
using System.Linq;

public class VersionManager : GenericSingletonClass<VersionManager>
{
	const string MASTER_VERSION_FILE_NAME = "MasterVersion.json";

	private MasterVersion masterVersion = null;
	private MasterVersion localMasterVersion = null;
	private Dictionary<string, AssetBundle> assetMasterVersion = null;
	List<AssetBundle> pendDownloadABList = null;
	/// <summary>
	/// Shared by every recursive VersionCheck call and never reset, so retries are counted across
	/// the whole session.
	/// </summary>
	private int retryCount = 0;

	private int myDownloadedCount = 0;

	public bool IsCompleteCheckAssetBundle
	{
		get;
		set;
	}

	public bool FinishCheckAssetBundle()
	{
		return IsCompleteCheckAssetBundle;
	}

	public Dictionary<string, AssetBundle> AssetBundleDict
	{
		get { return assetMasterVersion; }
	}

	/// <summary>
	/// Accepts only the fixed value 102; int.Parse throws if the setting is not a number.
	/// </summary>
	public bool checkClientVersion()
	{
		string clientVersionStr = ServerSettingManager.Instance.Setting["CLIENT_VERSION"];
		Debug.Log(clientVersionStr);
		if(int.Parse(clientVersionStr) != 102)
		{
			Debug.Log("Client version not match");
			return false;
		}
		return true;
	}

	public float getDownloadedCount()
	{
		return myDownloadedCount;
	}

	/// <summary>
	/// Returns -1 until initAssetbundle has chosen the pending list, so callers can tell not yet
	/// known from nothing to download.
	/// </summary>
	public float getNeededDownloadCount()
	{
		if (pendDownloadABList == null)
			return -1f;

		return pendDownloadABList.Count;
	}

	public IEnumerator initAssetbundle()
	{
		IsCompleteCheckAssetBundle = false;
		Debug.Log("IsCompleteCheckAssetBundle = false; (AssetBundle init)");

		ReadLocalMasterVersion();
		yield return StartCoroutine(VersionCheck());

		Debug.Log(masterVersion == null);

		if (masterVersion != null)
		{
			// With no local file every server bundle is pending; with a local file but a rejected
			// client version, the list is left empty and nothing is downloaded.
			if (localMasterVersion == null)
			{
				Debug.Log("Local Assetbundle not found");
				pendDownloadABList = new List<AssetBundle>(masterVersion.AssetBundles);
			}
			else {
				if (checkClientVersion())
				{
					pendDownloadABList = CompareMasterVersion();
				}
				else
					pendDownloadABList = new List<AssetBundle>();
			}

			if (pendDownloadABList.Count == 0)
			{
				Debug.Log("Assetbundle up-to-date");
			}
			else {
				Debug.Log("Need update " + pendDownloadABList.Count + " of assetbundle");
				yield return StartCoroutine(DownloadAssetBundle());
			}
		}
		else {
			// Reached when the server file could not be fetched or parsed; the saved local file
			// then stands in for it.
			if (localMasterVersion == null)
				throw new System.Exception("No assetbundle record found");
			
			Debug.Log("Use Local MasterVersion json");
			masterVersion = localMasterVersion;
		}

		ConvertMasterVersionToDict();

		IsCompleteCheckAssetBundle = true;
		Debug.Log("IsCompleteCheckAssetBundle = true;");
	}

	private IEnumerator VersionCheck()
	{
		string url = ServerSettingManager.Instance.Setting["RESOURCE_URL"] + "/"
			+ AssetBundles.Utility.GetPlatformName() + "/" + MASTER_VERSION_FILE_NAME;
		
		bool downloadInterrupted = false;
		WWW www = null;

		www = new WWW(url);

		Debug.Log(url);

		// Polls once per frame until the request finishes or errors, and stops early if the device
		// loses network reachability.
		while (!www.isDone && www.error == null)
		{
			Debug.Log("download progress " + www.progress);

			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				downloadInterrupted = true;
				break;
			}

			yield return null;
		}

		// Retries after a 5 second wait while retryCount is at most 3, so starting from 0 a
		// session gets one attempt plus four retries; the nested call sets masterVersion itself.
		if ((www.error != null && www.isDone)|| downloadInterrupted)
		{
			Debug.Log("Error : " + www.error);
			if (retryCount > 3)
			{
				Debug.Log("Connection Error....Retry time over limit");
			}
			else {
				Debug.Log("Connection Error....Retrying Download, waiting " + 5f + "s \n retry count = " + retryCount);
				yield return new WaitForSeconds(5f);
				downloadInterrupted = false;
				retryCount++;

				yield return StartCoroutine(VersionCheck());
			}
		}

		// A response that fails to parse is only logged, leaving masterVersion null so
		// initAssetbundle falls back to the local file.
		if (www.error == null && www.isDone)
		{
			Debug.Log(www.text);
			try
			{
				masterVersion = JsonUtility.FromJson<MasterVersion>(www.text);
			}catch(Exception ex)
			{
				Debug.Log("VersionCheck error " + ex.Message);
			}
		}
	}

	private void WriteMasterJsonFile(string json)
	{
		try
		{
			string path = Application.persistentDataPath + "/" + MASTER_VERSION_FILE_NAME;
			File.WriteAllText(path, json);
		}
		catch(Exception ex)
		{
			Debug.Log("WriteMasterJsonFile error " + ex.Message);
		}
	}

	private void ReadLocalMasterVersion()
	{
		try
		{
			string path = Application.persistentDataPath + "/" + MASTER_VERSION_FILE_NAME;
			if (File.Exists(path))
			{
				string content = File.ReadAllText(path);

				if (content != null)
				{
					localMasterVersion = JsonUtility.FromJson<MasterVersion>(content);
					Debug.Log("Read local MasterVersion successfully");
				}
			}
		}
		catch(Exception ex)
		{
			Debug.Log("ReadLocalMasterVersion error " + ex.Message);
		}
	}

	private List<AssetBundle> CompareMasterVersion()
	{
		List<AssetBundle> serverAB = new List<AssetBundle>(masterVersion.AssetBundles);
		List<AssetBundle> localAB = new List<AssetBundle>(localMasterVersion.AssetBundles);
		List<AssetBundle> diff = new List<AssetBundle>();

		// A server entry is pending unless exactly one local entry has the same Name; VersionCode
		// is not compared, and two local entries with that name also make it pending.
		foreach(AssetBundle serverABName in serverAB)
		{
			var found = from AssetBundle localAB_ in localAB
						where localAB_.Name == serverABName.Name
						select localAB_;

			if ((found.Count() == 1))
			{
				continue;
			}
			else
			{
				diff.Add(serverABName);
			}
		}

		return diff;
	}

	protected IEnumerator DownloadAssetBundle()
	{
		Debug.Log("Start DownloadAssetBundle");
		if (pendDownloadABList != null)
		{
			IsCompleteCheckAssetBundle = false;
			Debug.Log("IsCompleteCheckAssetBundle = false");

			AssetBundles.AssetBundleManager.SetAssetBundleServer();

			//
			// Load AssetBundleManifest.
			//
			var request = AssetBundles.AssetBundleManager.Initialize();
			
			if (request != null)
			{
				yield return StartCoroutine(request);
			}

			if (localMasterVersion == null)
			{
				localMasterVersion = new MasterVersion();
				localMasterVersion.AssetBundles = new AssetBundle[] { };
			}

			foreach (AssetBundle bundle in pendDownloadABList)
			{
				string assetBundleName = bundle.Name;

				//
				// Load AssetBundle.
				//
				var loadSingleAssetBundle = AssetBundles.AssetBundleManager.LoadAssetBundle(assetBundleName);
				// Ends this coroutine early, leaving the remaining bundles, the file write and the
				// dictionary rebuild undone.
				if (loadSingleAssetBundle == null)
				{
					yield break;
				}

				yield return StartCoroutine(loadSingleAssetBundle);
				AssetBundles.AssetBundleManager.UnloadAssetBundle(assetBundleName);

				// Each finished bundle is appended to the local record and saved at once, so an
				// interrupted run keeps it and CompareMasterVersion skips it next time.
				var allBundle = new List<AssetBundle>(localMasterVersion.AssetBundles);
				allBundle.Add(bundle);
				localMasterVersion.AssetBundles = allBundle.ToArray();

				WriteMasterJsonFile(JsonUtility.ToJson(localMasterVersion, true));
				myDownloadedCount++;
			}

			// Once all bundles are done, the saved file is replaced by the full server record.
			WriteMasterJsonFile(JsonUtility.ToJson(masterVersion, true));

			ConvertMasterVersionToDict();

			IsCompleteCheckAssetBundle = true;
			Debug.Log("IsCompleteCheckAssetBundle = true;");
		}
	}
		
	/// <summary>
	/// Logs every asset name in the already loaded cube-bundle, or reports that it is not loaded;
	/// assetName only appears in the log.
	/// </summary>
	protected void LoadAssetBundle()
	{
		string assetBundleName = "cube-bundle";
		string assetName = "MyCube";

		string error;
		AssetBundles.LoadedAssetBundle loaded = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);

		if (loaded != null)
		{
			Debug.Log(assetBundleName + ":" + assetName + " loaded");
			string[] allAssetName = loaded.m_AssetBundle.GetAllAssetNames();

			foreach (string assetName_ in allAssetName)
			{
				Debug.Log(assetName_);
			}

		}
		else
		{
			Debug.Log("not loaded");
		}
	}
		
	protected IEnumerator LoadAssetBundleAsync()
	{
		float startTime = Time.realtimeSinceStartup;
		string assetBundleName = "cube-bundle";
		string assetName = "MyCube";

		var request = AssetBundles.AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject));
		if (request == null)
			yield break;
		yield return StartCoroutine(request);

		float elapsedTime = Time.realtimeSinceStartup - startTime;
		Debug.Log(assetName + " was loaded successfully in " + elapsedTime + " seconds");
	}

	private void ConvertMasterVersionToDict()
	{
		if (masterVersion != null)
		{
			assetMasterVersion = new Dictionary<string, AssetBundle>();

			foreach (AssetBundle AB in masterVersion.AssetBundles)
			{
				// Builds the key by cutting the part before the first dot at its last underscore
				// and re-adding any variant, e.g. ui_3f2.hd gives ui.hd; a name without an
				// underscore makes Substring throw, and two entries with one key make Add throw.
				string[] splited = AB.Name.Split('.');
				string name = splited[0];
				string variant = string.Empty;

				name = name.Substring(0, name.LastIndexOf('_'));

				if (splited.Length > 1)
				{
					variant = splited[1];
					name = name + "." + variant;
				}

				assetMasterVersion.Add(name, AB);
			}
		}
	}

	public void OpenStore()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	/// <summary>
	/// Shape of MasterVersion.json for JsonUtility, so field names must match the JSON keys.
	/// </summary>
	[Serializable]
	public class MasterVersion
	{
		public string name;
		public AssetBundle[] AssetBundles;
	}

	/// <summary>
	/// Inside VersionManager the name AssetBundle means this entry type, not
	/// UnityEngine.AssetBundle.
	/// </summary>
	[Serializable]
	public class AssetBundle
	{
		public string Name;
		public string VersionCode;
		public string[] Dependencies;
	}
}
