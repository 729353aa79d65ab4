// Start-up jobs (loading, force update, title, saving, services, scene controller, Spine helper) and the rules they rest on:
// VersionManager, ServerSettingManager and SaveDataManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Firebase.DynamicLinks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : World
{
	// ---------------------------------------------------------------- helpers

	string MasterFile(string root) => Path.Combine(root, "cdn.example/bundles/Android/MasterVersion.json");

	/// <summary>
	/// The local copy of the bundle list sits straight in DataDir, unlike the server copy, which
	/// sits under the CDN path in MasterFile.
	/// </summary>
	string LocalMaster => Path.Combine(DataDir, "MasterVersion.json");

	/// <summary>
	/// Builds a bundle list in JSON from entries of the form "name" or "name version"; for example,
	/// "locale_1.eng 2" becomes {"Name":"locale_1.eng","VersionCode":"2","Dependencies":[]}, and an
	/// entry without a space gets VersionCode "1".
	/// </summary>
	static string Master(params string[] bundles) =>
		"{\"name\":\"Android\",\"AssetBundles\":[" + string.Join(",", bundles.Select(b =>
			"{\"Name\":\"" + b.Split(' ')[0] + "\",\"VersionCode\":\"" + (b.Contains(' ') ? b.Split(' ')[1] : "1") + "\",\"Dependencies\":[]}")) + "]}";

	/// <summary>Bundle files fetched from the server (not the MasterVersion list).</summary>
	static string[] BundleRequests(StaticServer server) =>
		server.Requests.Where(r => r.Contains("/bundles/Android/") && !r.Contains("MasterVersion")).ToArray();

	/// <summary>The next start with the same data folder: a fresh world, then Boot.</summary>
	static void Reboot(SaveData save = null)
	{
		// Errors are checked before Reset, so any error from the first start fails the test here
		// instead of being wiped along with the old world.
		Assert.Empty(EngineHost.Errors);
		EngineHost.Reset();
		Boot(save);
	}

	static object Get(object target, string name)
	{
		const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		// Looks for a property first and falls back to a field, public or not, so private members
		// such as myRecordLevel can be read after a reboot.
		return target.GetType().GetProperty(name, any)?.GetValue(target) ?? target.GetType().GetField(name, any).GetValue(target);
	}

	static string Scene => SceneManager.GetActiveScene().name;

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void LoadingDownloadsBundlesMovingTheBarPicksLanguageAndOpensTitleThenNextStartDownloadsNothing()
	{
		StaticServer server = Serve();
		// The device language is set before the Loading scene starts so that the language choice
		// made during loading sees Japanese.
		EngineHost.SystemLanguage = SystemLanguage.Japanese;
		SceneManager.LoadScene("Loading");
		EngineHost.Step();
		UISlider bar = GameObject.Find("LoadingBar").GetComponent<UISlider>();
		var values = new List<float>();
		// Records the bar's value on every change, so the test can tell a bar that moves in steps
		// from one that jumps straight to full.
		bar.onChange.Add(new EventDelegate(() => values.Add(bar.value)));
		RunUntil(() => Game != null && Game.myGameStatus == ConstentRes.UI_STATUS_TITLE, 10);

		// A value strictly between 0 and 0.5 shows the bar passed through partial progress instead
		// of jumping from 0 to 1.
		Assert.Contains(values, v => v > 0 && v < 0.5f);
		Assert.Equal(1f, values.Max());
		// Three bundle fetches, one for each locale bundle that the next loop expects to find in
		// the saved local list.
		Assert.Equal(3, BundleRequests(server).Length);
		foreach (string name in new[] { "locale_1.eng", "locale_1.jap", "locale_1.hant" })
			Assert.Contains(name, File.ReadAllText(LocalMaster));
		Assert.Equal("jap", LanguageManager.Instance.mySelectedLang);
		Assert.Equal("MainGame2", Scene);
		Assert.True(Printed("[sound] play bgm_Title"));

		Reboot();
		// The second start finds the local list matching the server list, so nothing is queued,
		// and the server's request log still shows only the three fetches from the first start.
		Assert.Equal(0f, VersionManager.Instance.getNeededDownloadCount());
		Assert.Equal(3, BundleRequests(server).Length);
		Assert.Equal("MainGame2", Scene);
	}

	[Fact]
	public void OutdatedClientShowsForceUpdateStaysLoadingAndOkOpensStore()
	{
		// Moving the server's CLIENT_VERSION away from 102 makes the client count as outdated; a
		// later test moves it up to 103 and gets the same popup.
		Serve(root => Edit(SettingsFile(root), "\"CLIENT_VERSION\": \"102\"", "\"CLIENT_VERSION\": \"101\""));
		SceneManager.LoadScene("Loading");
		Wait(3);

		Assert.True(GameObject.Find("ForceUpdatePopUp") != null, "force-update popup not shown");
		Assert.Equal("Loading", Scene);
		Click("ForceUpdatePopUp/BtnOK");
		// OK on the popup opens the store page built from the app's identifier; afterwards the
		// scene stays on Loading instead of going on to the title.
		Assert.True(Printed("[url] market://details?id=" + Application.identifier));
		Wait(2);
		Assert.Equal("Loading", Scene);
	}

	[Fact]
	public void TitleShowsLogoAndStartButtonAndEscapeAsksToQuit()
	{
		// myTutorial is true, so the first start skips the tutorial and stays on the title with
		// the English logo and the start button sprite that has no language suffix.
		Boot(new SaveData { myTutorial = true });
		Assert.True(GameObject.Find("Logo_EN") != null);
		Assert.Null(GameObject.Find("Logo_JP"));
		Assert.Null(GameObject.Find("Logo_TC"));
		Assert.Equal("start_btn", GameObject.Find("BtnGameStart").GetComponent<UIButton>().normalSprite);

		Key(KeyCode.Escape);
		Wait(0.5f);
		Assert.True(UIManager.getInstance().isExitPopUpShow());
		// Cancel only closes the exit popup; only OK, on the second Escape, prints the quit
		// record.
		Click("ExitPopUp/BtnCancel");
		Wait(0.5f);
		Assert.False(UIManager.getInstance().isExitPopUpShow());
		Assert.False(Printed("[quit]"));

		Key(KeyCode.Escape);
		Wait(0.5f);
		Click("ExitPopUp/BtnOK");
		Assert.True(Printed("[quit]"));
	}

	[Fact]
	public void ProgressIsSavedEncryptedAndReadBackOnNextStart()
	{
		// Time level 1 is seeded, so the upgrade click buys level 2 and costs COST_TIME[1]; the
		// other levels are reloaded unchanged.
		Boot(new SaveData { myCoin = 500, myHighestLevel = 42, myTimeLevel = 1, myCoinLevel = 2, myBoostLevel = 3, myDropLevel = 4, myRateUsCount = 2, myTutorial = true });
		Assert.Equal(500, Game.myCoin);
		UIManager.getInstance().ShowUpgradePopup(true);
		Wait(0.5f);
		Click("BtnLevelTime");

		// The field name must not appear as ASCII or as UTF-16 text, so the file cannot be plain
		// JSON of SaveData in either encoding.
		byte[] file = File.ReadAllBytes(Path.Combine(DataDir, "SaveData.bin"));
		Assert.DoesNotContain("myCoin", Encoding.ASCII.GetString(file));
		Assert.DoesNotContain("myCoin", Encoding.Unicode.GetString(file));

		Reboot();
		Assert.Equal(500 - ConstentRes.COST_TIME[1], Game.myCoin);
		Assert.Equal(2, Game.myTimeLevel);
		Assert.Equal(2, Game.myCoinLevel);
		Assert.Equal(3, Game.myBoostLevel);
		Assert.Equal(4, Game.myDropRateLevel);
		Assert.True(Game.myIsTutorialPlayed);
		// These two values are read through reflection because Game does not expose them the way
		// the other asserted members are read.
		Assert.Equal(42, Get(Game, "myRecordLevel"));
		Assert.Equal(2, Get(Game, "myRateUsCounter"));
	}

	[Fact]
	public void StartLogsAnalyticsInitsFacebookAndLogsReceivedDynamicLink()
	{
		Boot(new SaveData { myTutorial = true });
		Assert.True(Printed("[analytics] GAME_INIT UDID="));
		Assert.True(Printed("[facebook] init"));
		Assert.True(Printed("[facebook] activate app"));

		// The unity logger is switched on so that the dynamic-link handler's Debug output is
		// captured in DebugRecords.
		Debug.unityLogger.logEnabled = true;
		DynamicLinks.Receive("https://climber.page.link/invite");
		Assert.Contains("Received dynamic link https://climber.page.link/invite", EngineHost.DebugRecords);
	}

	[Fact]
	public void SceneControllerLoadsDirectlyAsyncPreloadedAndWithFade()
	{
		// Each registered scene creates a marker object, so a marker's presence proves that
		// scene's content was really loaded.
		EngineHost.RegisterScene("Title", () => new GameObject("TitleMark"));
		EngineHost.RegisterScene("MainGame", () => new GameObject("MainGameMark"));
		SceneController sc = SceneController.Instance;
		GameObject fade = new GameObject("Fade");
		// The fade panel must survive the scene loads below; it is put into SceneController's
		// private fadePanel field so the controller tweens this panel.
		UnityEngine.Object.DontDestroyOnLoad(fade);
		UIPanel panel = fade.AddComponent<UIPanel>();
		panel.alpha = 0;
		typeof(SceneController).GetField("fadePanel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sc, panel);

		// A direct load finishes in a single step, while each async load below waits for
		// GoNextScene before switching.
		sc.LoadScene(SceneController.Scene.Title);
		EngineHost.Step();
		Assert.Equal("Title", Scene);
		Assert.NotNull(GameObject.Find("TitleMark"));

		sc.LoadSceneAsync(SceneController.Scene.MainGame);
		Wait(0.5f);
		Assert.Equal("Title", Scene);
		sc.GoNextScene = true;
		EngineHost.Step(3);
		Assert.Equal("MainGame", Scene);
		Assert.NotNull(GameObject.Find("MainGameMark"));

		// The fade in tweens the panel 0 -> 1, then the load; a fade out follows it.
		sc.LoadSceneAsync(SceneController.Scene.Title, true);
		// With a fade, 0.25 s into the fade in the alpha is partway up, and by 0.6 s it is fully
		// 1; after the switch, another 0.6 s brings it back to 0.
		Wait(0.25f);
		Assert.InRange(panel.alpha, 0.1f, 0.9f);
		Wait(0.35f);
		Assert.Equal(1f, panel.alpha);
		sc.GoNextScene = true;
		EngineHost.Step(3);
		Assert.Equal("Title", Scene);
		Wait(0.6f);
		Assert.Equal(0f, panel.alpha);

		// A preload also holds the scene until GoNextScene is set, even after a full second.
		sc.PreloadScene(SceneController.Scene.MainGame);
		Wait(1);
		Assert.Equal("Title", Scene);
		sc.GoNextScene = true;
		EngineHost.Step(3);
		Assert.Equal("MainGame", Scene);

		// A preloaded scene with a fade: the end of the fade in lets it through.
		sc.isPreloadedScene = false;
		// The Title preload is released only by the fade's end: 0.75 s after it starts the scene
		// is still MainGame, by 0.95 s it is Title, and the preloaded flag is cleared again.
		sc.PreloadScene(SceneController.Scene.Title);
		Wait(0.3f);
		sc.LoadSceneAsync(SceneController.Scene.Title, true);
		Wait(0.45f);
		Assert.Equal("MainGame", Scene);
		Wait(0.2f);
		Assert.Equal("Title", Scene);
		Assert.False(sc.isPreloadedScene);
	}

	/// <summary>
	/// A concrete constraint whose DoUpdate does nothing, so only its registration with
	/// SkeletonUtility is under test.
	/// </summary>
	class Constraint : Spine.Unity.SkeletonUtilityConstraint
	{
		public override void DoUpdate() { }
	}

	[Fact]
	public void SkeletonConstraintRegistersWhenEnabledAndUnregistersWhenDisabled()
	{
		GameObject skeleton = new GameObject("Skeleton");
		Spine.Unity.SkeletonUtility utility = skeleton.AddComponent<Spine.Unity.SkeletonUtility>();
		GameObject bone = new GameObject("Bone");
		bone.transform.parent = skeleton.transform;
		bone.AddComponent<Spine.Unity.SkeletonUtilityBone>();
		Constraint constraint = bone.AddComponent<Constraint>();
		// Adding the constraint under a SkeletonUtilityBone whose parent holds the SkeletonUtility
		// is enough to list it in utility.constraints.
		Assert.Equal(new Spine.Unity.SkeletonUtilityConstraint[] { constraint }, utility.constraints);

		constraint.enabled = false;
		Assert.Empty(utility.constraints);
		constraint.enabled = true;
		// Deactivating the bone's GameObject unregisters the constraint just as disabling the
		// component does, and reactivating it registers it exactly once.
		bone.SetActive(false);
		Assert.Empty(utility.constraints);
		bone.SetActive(true);
		Assert.Single(utility.constraints);
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void GameAskedForBeforeItsStartIsTheScenesOneInitialisedOnce()
	{
		Game found = null;
		// The handler asks for Game during sceneLoaded, before the scene's Game runs its own
		// start-up code; the test expects the scene's component back, not a second instance.
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "MainGame2") found = Game.getInstance(); };
		Boot(new SaveData { myTutorial = true });
		Assert.Same(GameObject.Find("Game").GetComponent<Game>(), found);
		// A single GAME_INIT record shows that the early lookup did not run the initialisation a
		// second time.
		Assert.Single(EngineHost.Records, r => r.StartsWith("[analytics] GAME_INIT"));
	}

	/// <summary>
	/// A component that asks for AdsManager.Instance in its own Awake.
	/// </summary>
	class ReadsAdsInAwake : MonoBehaviour
	{
		public AdsManager seen;
		void Awake() { seen = AdsManager.Instance; }
	}

	[Fact]
	public void SingletonAskedForBeforeItsAwakeStaysAndOutlivesTheScene()
	{
		ReadsAdsInAwake reader = null;
		EngineHost.RegisterScene("Early", () =>
		{
			// The reader is added before the Ads object, so its Awake asks for the singleton
			// before AdsManager's own Awake has run.
			reader = new GameObject("Reader").AddComponent<ReadsAdsInAwake>();
			new GameObject("Ads").AddComponent<AdsManager>();
		});
		SceneManager.LoadScene("Early");
		EngineHost.Step(2);
		AdsManager first = reader.seen;
		Assert.True(first != null, "the scene's singleton destroyed itself");
		// Loading the scene again brings a fresh reader and a second Ads object; the first
		// instance must still be alive and be the one the new reader gets.
		SceneManager.LoadScene("Early");
		EngineHost.Step(2);
		Assert.True(first != null && reader.seen == first);
	}

	[Fact]
	public void BundlesAreComparedByNameOnlyAndKeyedWithoutVersion()
	{
		StaticServer server = Serve(root => File.WriteAllText(MasterFile(root),
			Master("locale_1.eng 2", "locale_1.jap", "locale_1.hant", "ui_hero_3.hd")));
		// The local list differs from the server list in three ways: eng has version 1 against the
		// server's 2, jap is listed twice, and hant is missing.
		File.WriteAllText(LocalMaster, Master("locale_1.eng", "locale_1.jap", "locale_1.jap", "ui_hero_3.hd"));
		Boot();

		// eng: only its VersionCode changed; jap: listed twice locally; hant: missing.
		Assert.Equal(new[] { "hant", "jap" }, BundleRequests(server).Select(r => r.Split(' ')[1].Split('.').Last()).OrderBy(s => s));
		// Dictionary keys drop the "_1" part of the name, so "locale_1.eng" is keyed as
		// "locale.eng".
		Assert.Equal(new[] { "locale.eng", "locale.hant", "locale.jap", "ui_hero.hd" }, VersionManager.Instance.AssetBundleDict.Keys.OrderBy(k => k));
		// The dictionary holds the server's entry, so eng carries version 2 even though no
		// download happened for it.
		Assert.Equal("2", VersionManager.Instance.AssetBundleDict["locale.eng"].VersionCode);
		VersionManager.AssetBundle[] local = JsonUtility.FromJson<VersionManager.MasterVersion>(File.ReadAllText(LocalMaster)).AssetBundles;
		// The rewritten local list takes the server's four entries in the server's order, so the
		// duplicate jap is gone and eng's version is 2.
		Assert.Equal(new[] { "2", "1", "1", "1" }, local.Select(b => b.VersionCode));
	}

	[Fact]
	public void WithoutServerListLocalListIsUsedAndWithoutEitherCheckThrows()
	{
		// With the server list deleted and no local list, the check logs an error and the game
		// never leaves Loading, even after 30 s.
		StaticServer server = Serve(root => File.Delete(MasterFile(root)));
		SceneManager.LoadScene("Loading");
		Wait(30);
		Assert.Contains(EngineHost.Errors, e => e.Message == "No assetbundle record found");
		Assert.Equal("Loading", Scene);
		// The expected error is cleared so that it does not fail later checks that assert no
		// errors.
		EngineHost.Errors.Clear();

		// A local list alone is enough to reach the title: its single bundle becomes the only key
		// and nothing is fetched.
		File.WriteAllText(LocalMaster, Master("locale_2.eng"));
		EngineHost.Reset();
		SceneManager.LoadScene("Loading");
		RunUntil(() => Game != null && Game.myGameStatus == ConstentRes.UI_STATUS_TITLE, 30);
		Assert.Equal(new[] { "locale.eng" }, VersionManager.Instance.AssetBundleDict.Keys);
		Assert.Empty(BundleRequests(server));
	}

	[Fact]
	public void OutdatedClientWithLocalListQueuesNoDownload()
	{
		// Here CLIENT_VERSION is moved up to 103 while a local list exists, and the version check
		// still fails.
		StaticServer server = Serve(root => Edit(SettingsFile(root), "\"CLIENT_VERSION\": \"102\"", "\"CLIENT_VERSION\": \"103\""));
		File.WriteAllText(LocalMaster, Master("locale_1.eng"));
		SceneManager.LoadScene("Loading");
		Wait(3);

		Assert.False(VersionManager.Instance.checkClientVersion());
		// An outdated client queues no downloads even though the local list names a bundle.
		Assert.Equal(0f, VersionManager.Instance.getNeededDownloadCount());
		Assert.Empty(BundleRequests(server));
		Assert.True(GameObject.Find("ForceUpdatePopUp") != null);
	}

	[Fact]
	public void SettingsFillValueKeysListTablesAndShareUrlAndMissingProdStillCallsBack()
	{
		string root = null;
		Serve(r =>
		{
			root = r;
			string file = SettingsFile(r);
			// Value keys land in Setting: ENABLE_ADS is changed to 0 and an unknown key, EXTRA, is
			// added and must be kept as well.
			Edit(file, "\"ENABLE_ADS\": \"1\"", "\"ENABLE_ADS\": \"0\", \"EXTRA\": \"x\"");
			Edit(file, "https://share.example.com/climber", "https://share.example.com/other");
			Edit(file, "\"COST_TIME\": [50,", "\"COST_TIME\": [51,");
			Edit(file, "\"COST_COIN\": [50,", "\"COST_COIN\": [52,");
			Edit(file, "\"COST_BOOST\": [50,", "\"COST_BOOST\": [53,");
			Edit(file, "\"COST_DROP\": [50,", "\"COST_DROP\": [54,");
			Edit(file, "\"0.03\"", "\"0.07\"");
			Edit(file, "\"0.05\"", "\"0.09\"");
			Edit(file, "\"LEVEL_BOOST_EACH\": \"10\"", "\"LEVEL_BOOST_EACH\": \"20\"");
			Edit(file, "\"STEP_COIN\": \"10\"", "\"STEP_COIN\": \"12\"");
			Edit(file, "\"70\"", "\"75\"");
			Edit(file, "\"1.1\"", "\"1.2\"");
		});
		// Under a culture with a decimal comma, the string "0.07" must still parse to 0.07, so the
		// parsing cannot depend on the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a device with a decimal comma
		ServerSettingManager settings = ServerSettingManager.Instance;
		int calls = 0;
		settings.setDownloadedCallBack(() => calls++);
		settings.Init();
		RunUntil(() => calls == 1, 5);

		Assert.True(settings.IsReceiveSetting());
		Assert.Equal("x", settings.Setting["EXTRA"]);
		Assert.Equal("0", settings.Setting[ServerSettingManager.SETTING_ENABLE_ADS]);
		Assert.Equal("102", settings.Setting[ServerSettingManager.SETTING_CLIENT_VERSION]);
		// Table and URL keys are written into ConstentRes instead of being stored in Setting.
		Assert.False(settings.Setting.ContainsKey("COST_TIME") || settings.Setting.ContainsKey("SHARE_URL"));
		Assert.Equal("https://share.example.com/other", ConstentRes.SHARE_URL);
		Assert.Equal(new[] { 51, 52, 53, 54 }, new[] { ConstentRes.COST_TIME[0], ConstentRes.COST_COIN[0], ConstentRes.COST_BOOST[0], ConstentRes.COST_DROP[0] });
		// Only the first entry of each cost table was edited, so COST_TIME[1] keeps the 150 from
		// the served file.
		Assert.Equal(150, ConstentRes.COST_TIME[1]);
		Assert.Equal((0.07f, 0.09f, 20, 12), (ConstentRes.LEVEL_TIME_EACH, ConstentRes.LEVEL_COIN_EACH, ConstentRes.LEVEL_BOOST_EACH, ConstentRes.STEP_COIN));
		Assert.Equal(75, ConstentRes.LIST_DIFF_LEVEL[1]);
		Assert.Equal(1.2f, ConstentRes.LIST_TIME_STEP[1]);

		// With the environment changed from PROD to DEV the callback still runs, but the settings
		// count as not received.
		Edit(SettingsFile(root), "\"PROD\"", "\"DEV\"");
		settings.Init();
		RunUntil(() => calls == 2, 5);
		Assert.False(settings.IsReceiveSetting());

		Application.internetReachability = NetworkReachability.NotReachable; // fetched again five seconds after the network is lost
		settings.Init();
		Wait(1);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// After the network returns, exactly one more callback arrives, and the extra second shows
		// that the retry does not fire twice.
		RunUntil(() => calls == 3, 5);
		Wait(1);
		Assert.Equal(3, calls);
	}

	[Fact]
	public void MissingSettingsAndBundleListAreFetchedAgainAfterFiveSeconds()
	{
		// The original file contents are kept so that the two files can be put back one at a time.
		string root = null, settings = null, master = null;
		StaticServer server = Serve(r =>
		{
			root = r;
			settings = File.ReadAllText(SettingsFile(r));
			master = File.ReadAllText(MasterFile(r));
			File.Delete(SettingsFile(r));
			File.Delete(MasterFile(r));
		});
		SceneManager.LoadScene("Loading");
		Wait(3);
		Assert.False(ServerSettingManager.Instance.IsReceiveSetting());
		// The settings come back within five seconds of being restored, but the bundle check stays
		// incomplete until the bundle list is restored as well.
		File.WriteAllText(SettingsFile(root), settings);
		RunUntil(() => ServerSettingManager.Instance.IsReceiveSetting(), 5);
		Assert.False(VersionManager.Instance.IsCompleteCheckAssetBundle);
		File.WriteAllText(MasterFile(root), master);
		RunUntil(() => Game != null && Game.myGameStatus == ConstentRes.UI_STATUS_TITLE, 10);
		// Once both files are back, the three locale bundles are fetched and loading reaches the
		// title.
		Assert.Equal(3, BundleRequests(server).Length);
	}

	[Fact]
	public void DeviceLanguageIsUsedOnlyWhenServerSupportsIt()
	{
		// The server drops hant from its language list, so the Traditional Chinese device language
		// is not used and English is chosen, with the English logo.
		Serve(root => Edit(SettingsFile(root), "eng,jap,hant", "eng,jap"));
		EngineHost.SystemLanguage = SystemLanguage.ChineseTraditional;
		Boot();
		Assert.Equal("eng", LanguageManager.Instance.mySelectedLang);
		Assert.True(GameObject.Find("Logo_EN") != null);
	}

	[Fact]
	public void SaveDataRoundTripsAndMissingFileLoadsNull()
	{
		// A save that does not exist loads as null; saving returns true, and after a delete that
		// returns true the load is null again.
		Assert.Null(SaveDataManager.LoadEncryptData<SaveData>("SaveData"));
		Assert.True(SaveDataManager.SaveEncryptData(new SaveData { myCoin = 7, myHighestLevel = 8, myDropLevel = 9, myTutorial = true }));
		SaveData back = SaveDataManager.LoadEncryptData<SaveData>("SaveData");
		Assert.Equal((7, 8, 9, true), (back.myCoin, back.myHighestLevel, back.myDropLevel, back.myTutorial));

		Assert.True(SaveDataManager.DeleteSaveData("SaveData"));
		Assert.Null(SaveDataManager.LoadEncryptData<SaveData>("SaveData"));
	}
}
