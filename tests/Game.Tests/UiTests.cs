// Jobs 9-13, 15 and 18 (settings, tutorial, app pause, share, web pages, ads, effects and decor) and the rules they rest on:
// tutorial steps, popup callbacks and flags, AdsManager's enable flag and cool-downs, the language switch.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class UiTests : World
{
	static UIManager Ui => UIManager.getInstance();
	static AdsManager Ads => GenericSingletonClass<AdsManager>.Instance;
	static bool Active(string name) => GameObject.Find(name) != null;
	static string Text(string name) => GameObject.Find(name)?.GetComponent<UILabel>().text;
	static string Talk() => Text("TutorialTalk/Label");
	/// <summary>
	/// The current level is read from the character singleton.
	/// </summary>
	static int Level => Chararacter.getInstance().getMyLevel();
	static float TutStep => Game.myTutorialStep;

	/// <summary>
	/// Writes a non-public instance field; used below to give Effect_Prop10 an object to copy.
	/// </summary>
	static void SetField(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>Arrow keys for "L"/"R", half a second apart (as the player climbs).</summary>
	static void Keys(string keys)
	{
		foreach (char c in keys)
		{
			// Any character other than 'L' counts as a right arrow.
			Key(c == 'L' ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Wait(0.5f);
		}
	}

	/// <summary>OK on the tutorial page, then a second for it to close.</summary>
	static void Ok()
	{
		Click("TutorialPopUp/BtnOK");
		Wait(1);
	}

	/// <summary>Climbs on the safe side of each next level.</summary>
	static void ClimbSafe(int levels)
	{
		for (int i = 0; i < levels; i++)
		{
			// A negative safe direction for the level above means the left side is safe, so the
			// step never lands on a hazard.
			Key(StageManager.getInstance().getSafeDir(Level + 1) < 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Wait(0.3f);
		}
	}

	/// <summary>Dies, declines the continue popup and waits for the game-over screen.</summary>
	static void ToGameOver()
	{
		Chararacter.getInstance().Die();
		Wait(0.4f);
		// Declining the continue offer is what leads to the game-over screen.
		Click("ContinuePopUp/BtnCancel");
		RunUntil(() => Ui.isGameOverDisplay(), 3);
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void OptionPausesRunSlidersSetVolumesLanguageListSwitchesUiAndCloseResumesAfterCountdown()
	{
		StartRun();
		Click("BtnOption");
		// Opening the options pauses the run and switches the UI status to option.
		Assert.True(Game.myIsPause);
		Assert.Equal(ConstentRes.UI_STATUS_OPTION, Game.myGameStatus);
		var sound = GenericSingletonClass<InGameSoundManager>.Instance;
		GameObject.Find("SliderBGM").GetComponent<UISlider>().value = 0.25f;
		GameObject.Find("SliderSFX").GetComponent<UISlider>().value = 0.5f;
		// Moving the sliders sets the sound manager's volumes directly, with no confirm step.
		Assert.Equal((0.25f, 0.5f), (sound.BGMVolume, sound.SFXVolume));

		UIPopupList list = GameObject.Find("LanguageList").GetComponent<UIPopupList>();
		// Each tuple gives the list item, the language id, the sprite suffix, the one logo that
		// should be active and the localized BGM label; hant is picked a second time after English
		// to check that switching back works.
		foreach (var (item, id, suffix, logo, bgm) in new[] { ("日本語", "jap", "_JP", "Logo_JP", "音楽"), ("繁體中文", "hant", "_TC", "Logo_TC", "音樂"),
			("English", "eng", "", "Logo_EN", "Music"), ("繁體中文", "hant", "_TC", "Logo_TC", "音樂") })
		{
			list.Set(item, true);
			Assert.Equal(id, GenericSingletonClass<LanguageManager>.Instance.mySelectedLang);
			Assert.Equal("setting" + suffix, GameObject.Find("SettingPopUp/TitleSprite").GetComponent<UISprite>().spriteName);
			Assert.Equal("start_btn" + suffix, GameObject.Find("BtnGameStart").GetComponent<UIButton>().normalSprite);
			// Exactly one of the three logos is active, and it is the one for the chosen language.
			Assert.Equal(new[] { logo }, new[] { "Logo_EN", "Logo_JP", "Logo_TC" }.Where(Active));
			Assert.Equal(bgm, Text("LabelBGM"));
		}

		Click("BtnSettingClose");
		Wait(0.5f);
		Assert.Equal(ConstentRes.UI_STATUS_GAME, Game.myGameStatus);
		// Closing the options does not resume at once: a countdown above 2 starts with the
		// start-up panel, and the run unpauses after about 3 s.
		Assert.True(Game.myIsPause && Game.myGameStartCount > 2 && Active("StartUpPanel"));
		Wait(3);
		Assert.False(Game.myIsPause);
		ToGameOver();
		Click("BtnUpgrade"); // the rows' names follow the language too
		// The last language picked was hant, so the upgrade rows show their Traditional Chinese
		// names.
		Assert.Equal(new[] { "平台時間", "金幣加成", "起跑加速", "金幣掉落" },
			new[] { "BtnLevelTime", "BtnLevelCoin", "BtnLevelBoost", "BtnLevelDrop" }.Select(b => Text(b + "/Name")));
	}

	[Fact]
	public void FirstStartPlaysTutorialStepByStepThenRunsAndSavesItPlayed()
	{
		// Without save data the first start goes through the tutorial.
		Boot();
		Assert.True(Printed("[ads] show banner bottom")); // on the ad network's first callback
		Click("BtnGameStart");
		// Starting the game enters tutorial mode and destroys the banner.
		Assert.True(Game.myIsTutorialMode && Printed("[ads] destroy banner"));
		Wait(2);
		// Two seconds later the first page is open and the game is paused at TUT_POPUP_1; OK moves
		// the step to TUT_POPUP_1_END and shows the first talk line and the pointer.
		Assert.True(Active("TutorialPopUp/Page0") && Game.myIsPause);
		Assert.Equal(ConstentRes.TUT_POPUP_1, TutStep);
		Ok();
		Assert.Equal(ConstentRes.TUT_POPUP_1_END, TutStep);
		Assert.Equal(EnhanceLocalization.Get("txt_tut01"), Talk());
		Assert.True(Active("TutPointer"));

		Keys("LRL");
		Assert.Equal(ConstentRes.TUT_BROKE_PLATFORM, TutStep);
		Assert.Equal(EnhanceLocalization.Get("txt_tut01a"), Talk());
		// After three climbs the pointer moves to the right side (x 300) for the crumbling
		// platform.
		Assert.Equal(new Vector3(300, -160, 400), GameObject.Find("TutPointer").transform.localPosition);
		Keys("R");
		Assert.False(Active("TutPointer"));
		Wait(3); // the platform crumbles: back to level 3, page 1
		Assert.Equal(3, Level);
		Assert.Equal(ConstentRes.TUT_BROKE_PLATFORM_END, TutStep);
		// The page-1 variant shown is the English one, since the language was never changed.
		Assert.True(Active("Page1/Lang_EN") && !Active("Page1/Lang_JP_TC"));
		Ok();
		Assert.Equal(EnhanceLocalization.Get("txt_tut02a"), Talk());

		Keys("LLR");
		Assert.Equal(ConstentRes.TUT_BLOCK, TutStep);
		Assert.True(Active("TutorialPopUp/Page2"));
		Ok();
		Assert.Equal(EnhanceLocalization.Get("txt_tut02b"), Talk());
		Keys("LLR"); // the stone, then 7 and 8
		Assert.Equal(8, Level);
		// At level 8 the pointer has moved to the left side (x -300); climbing there hides it, and
		// one more right climb reaches TUT_LEVELUP.
		Assert.Equal(new Vector3(-300, -160, 400), GameObject.Find("TutPointer").transform.localPosition);
		Keys("L");
		Assert.False(Active("TutPointer"));
		Keys("R");
		Assert.Equal(ConstentRes.TUT_LEVELUP, TutStep);
		Assert.Equal(EnhanceLocalization.Get("txt_tut03a"), Talk());

		Wait(3); // the fall ends the run
		Assert.True(Ui.isGameOverDisplay() && Active("GameOver/TutCircle"));
		Assert.Equal(EnhanceLocalization.Get("txt_tut04a"), Talk());
		// Opening the upgrades on the game-over screen brings up tutorial page 3 over the upgrade
		// popup.
		Click("BtnUpgrade");
		Assert.True(Active("TutorialPopUp/Page3") && Active("UpgradePopUp"));
		Ok();
		Assert.Equal(ConstentRes.TUT_LEVELUP_END, TutStep);
		Assert.True(Active("UpgradePopUp/TutCircle"));
		Assert.Equal(EnhanceLocalization.Get("txt_tut05"), Talk());
		// Closing the upgrades brings up the last page, 4, and the upgrade popup goes away.
		Click("BtnUpgradeClose");
		Assert.True(Active("TutorialPopUp/Page4") && !Active("UpgradePopUp"));
		Ok();
		Wait(1);
		// After the last page the first-start tutorial goes straight into a normal run, and the
		// save records the tutorial as played.
		Assert.False(Game.myIsTutorialMode);
		Assert.Equal(ConstentRes.UI_STATUS_GAME, Game.myGameStatus);
		Assert.False(Ui.isBGON() || Ui.isGameOverDisplay());
		Assert.True(SaveDataManager.LoadEncryptData<SaveData>(nameof(SaveData)).myTutorial);
	}

	[Fact]
	public void SkipInHelpTutorialReturnsToTitle()
	{
		// Boost level 1 is seeded so the test can check that the help tutorial still starts at
		// level 0.
		Boot(new SaveData { myTutorial = true, myBoostLevel = 1 });
		Click("BtnHelp");
		Wait(0.5f);
		Assert.True(Game.myIsTutorialMode && Active("BtnSkip"));
		Assert.Equal(0, Level); // the tutorial's rows start at level 0, Head Start or not
		// Skip ends tutorial mode and returns to a title with none of the in-game or tutorial
		// objects left active.
		Click("BtnSkip");
		Assert.False(Game.myIsTutorialMode);
		Assert.Equal(ConstentRes.UI_STATUS_TITLE, Game.myGameStatus);
		Assert.True(GameObject.Find("Title").GetComponent<UITitle>().isShowing());
		Assert.False(Active("InGameUI") || Active("TutorialTalk") || Active("TutPointer"));
	}

	[Fact]
	public void AppPausePausesRunAndResumeShowsInterstitialAndCountdown()
	{
		StartRun();
		EngineHost.SendApplicationPause(true);
		Assert.True(Game.myIsPause);
		Wait(1);
		// Resuming shows an interstitial and restarts the countdown at TIME_START; the run stays
		// paused with the start-up panel until about 3.2 s later.
		EngineHost.SendApplicationPause(false);
		Assert.True(Printed("[ads] show interstitial"));
		Assert.Equal(ConstentRes.TIME_START, Game.myGameStartCount);
		Assert.True(Game.myIsPause && Active("StartUpPanel"));
		Wait(3.2f);
		Assert.False(Game.myIsPause || Active("StartUpPanel"));
	}

	[Fact]
	public void TitleShareSendsTextWithShareUrlAndLogsEventASecondLater()
	{
		Boot(new SaveData { myTutorial = true });
		Click("BtnShare");
		string title = EnhanceLocalization.Get("txt_shareTitle");
		// The chooser record carries the share title, a plain-text SEND intent, the localized
		// title message followed by SHARE_URL, and the title as subject.
		Assert.Contains($"[share] chooser \"{title}\" action=android.intent.action.SEND type=text/plain extras: android.intent.extra.TEXT="
			+ EnhanceLocalization.Get("txt_shareMsgInTitle") + " " + ConstentRes.SHARE_URL + "; android.intent.extra.SUBJECT=" + title, EngineHost.Records);
		// The share analytics event comes late: it is absent 0.8 s after the click and present by
		// 1.1 s.
		Wait(0.8f);
		Assert.False(Printed("[analytics] SHARE_TITLE"));
		Wait(0.3f);
		Assert.True(Printed("[analytics] SHARE_TITLE"));
	}

	[Fact]
	public void GameOverShareCapturesScreenshotAndSharesItWithHighestLevel()
	{
		StartRun();
		ClimbSafe(3);
		ToGameOver();
		int highest = Game.myHighestLevel;
		Assert.True(highest >= 3);
		Click("BtnShareGameOver");
		// Only one chooser record appears, which shows the second click was ignored while the
		// screenshot was being taken.
		Click("BtnShareGameOver"); // ignored while the screenshot is being captured
		Wait(0.2f);
		Assert.Single(EngineHost.Records, r => r.StartsWith("[share] chooser"));
		string path = Application.persistentDataPath + "/screenshot.png";
		Assert.True(File.Exists(path) && path.StartsWith(DataDir));
		// The game-over message replaces "@n" with the highest level, and the image intent sends
		// the screenshot file with that text followed by SHARE_URL.
		string text = EnhanceLocalization.Get("txt_shareMsgInGame").Replace("@n", "" + highest);
		Assert.Contains($"I reached level {highest}.", text);
		Assert.Contains(EngineHost.Records, r => r.StartsWith("[share] chooser") && r.Contains("type=image/png extras: android.intent.extra.STREAM=file://"
			+ path + "; android.intent.extra.TEXT=" + text + " " + ConstentRes.SHARE_URL));
	}

	[Fact]
	public void CreditAndPrivacyOpenTheirPageInWebViewAndEscapeClosesIt()
	{
		Boot(new SaveData { myTutorial = true });
		foreach (string page in new[] { "Credit", "Privacy" })
		{
			Click("Btn" + page);
			// The page name goes into the URL in lower case, e.g. "Credit" becomes "pages=credit".
			string url = "https://static.example/webview/redirect.html?platform=android&pages=" + page.ToLowerInvariant();
			Assert.True(Printed("[url] " + url));
			InGameWebView view = UnityEngine.Object.FindObjectOfType<InGameWebView>();
			Assert.Equal(url, view.Url);
			// The web view is attached under "UI Root", and Escape destroys it without opening the
			// exit popup.
			Assert.Equal("UI Root", view.transform.parent.name);
			Key(KeyCode.Escape);
			Assert.Null(UnityEngine.Object.FindObjectOfType<InGameWebView>());
			Assert.False(Ui.isExitPopUpShow());
		}
	}

	[Fact]
	public void BannerOnNormalStartVideoRewardContinuesAndTutorialHidesBanner()
	{
		StartRun();
		Assert.True(Printed("[ads] show banner"));
		ClimbSafe(2);
		Chararacter.getInstance().Die();
		Wait(0.4f);
		// OK on the continue offer plays a video; cancel is ignored while it plays, and the
		// completed reward restarts the countdown.
		Click("ContinuePopUp/BtnOK");
		Assert.True(Printed("[ads] show video"));
		Click("ContinuePopUp/BtnCancel"); // ignored while the video plays
		Assert.True(Ui.isContinueShow());
		RunUntil(() => Game.myGameStartCount > 0, 2);
		Assert.True(Printed("[ads] video: incentivized_result_complete") && Printed("[analytics] VIDEO_PLAY_COUNT"));
		Wait(3.5f);
		// About 3.5 s later the run is going again with no popups left.
		Assert.False(Ui.isContinueShow() || Ui.isGameOverDisplay() || Game.myIsPause);
		Assert.Equal(ConstentRes.UI_STATUS_GAME, Game.myGameStatus);
		Chararacter.getInstance().Die(); // continued once: straight to game over
		RunUntil(() => Ui.isGameOverDisplay(), 3);
		// Leaving the game-over screen keeps the banner, while opening the help tutorial destroys
		// it.
		Click("GameOver/BtnOK");
		Assert.False(Printed("[ads] destroy banner"));
		Click("BtnHelp");
		Assert.True(Printed("[ads] destroy banner"));
	}

	[Fact]
	public void TimedEffectsFadeSpawnAndDestroyThemselves()
	{
		Boot(new SaveData { myTutorial = true });
		GameObject effect = new GameObject("Effect");
		// An Effect with a 0.5 s timer destroys itself, while one left at its default is expected
		// to stay.
		effect.AddComponent<Effect>().myTimer = 0.5f;
		GameObject keep = new GameObject("Keep");
		keep.AddComponent<Effect>();
		GameObject smoke = new GameObject("Smoke");
		smoke.AddComponent<Smoke>();
		GameObject fade = new GameObject("Fade");
		SpriteRenderer sprite = fade.AddComponent<SpriteRenderer>();
		fade.AddComponent<FadeObjct>();
		// The Explode prefab is expected to spawn a Smoke puff under the game root at its
		// position, with z set to -6.
		GameObject explode = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Explode"));
		explode.transform.position = new Vector3(100, 200, 0);
		GameObject dot = new GameObject("Dot");
		dot.SetActive(false);
		GameObject prop = new GameObject("Prop");
		// The inactive dot is the object Effect_Prop10 copies; the check on the first child shows
		// the copies end up active.
		SetField(prop.AddComponent<Effect_Prop10>(), "myObj_Ref", dot);

		Wait(0.1f);
		// At 0.1 s the fade object's alpha sits between 0.1 and 0.2, and by 0.3 s the object is
		// destroyed.
		Assert.InRange(sprite.color.a, 0.1f, 0.2f);
		Wait(0.2f);
		Assert.True(fade == null);
		Smoke puff = UnityEngine.Object.FindObjectsOfType<Smoke>().Single(s => s.gameObject != smoke);
		Assert.Equal(Game.getRootObject().transform, puff.transform.parent);
		Assert.Equal(new Vector3(100, 200, -6), puff.transform.localPosition);
		Wait(0.3f);
		// At 0.6 s the timed effect and the explosion are gone, while the effect without a timer
		// and the placed smoke remain.
		Assert.True(effect == null && explode == null && keep != null && smoke != null);
		Wait(1.3f);
		// At 1.9 s both smokes still exist; by 2.4 s both have destroyed themselves.
		Assert.True(smoke != null && puff != null);
		Wait(0.5f);
		Assert.True(smoke == null && puff == null);

		Assert.InRange(prop.transform.childCount, 20, 30); // one every 0.1 s
		Assert.True(prop.transform.GetChild(0).gameObject.activeSelf);
		Wait(5.7f); // 8 s in
		// Past the 8 s mark the spawner component has removed itself but its children remain;
		// about 4 s later all the children are gone.
		Assert.True(prop.GetComponent<Effect_Prop10>() == null && prop.transform.childCount > 0);
		Wait(4);
		Assert.Equal(0, prop.transform.childCount);
	}

	[Fact]
	public void DecorScriptsRiseLabelScaleOffsetDrawAndIndexClips()
	{
		Water water = new GameObject("Water").AddComponent<Water>();
		water.Reset();
		UILabel fps = new GameObject("FPS").AddComponent<UILabel>();
		fps.gameObject.AddComponent<LabelFPS>();
		// The screen width is set before ScreenSizeControl runs; at 540 the object is expected to
		// end up at half scale.
		Screen.width = 540;
		GameObject scaled = new GameObject("Scaled");
		scaled.AddComponent<ScreenSizeControl>();
		GameObject quad = new GameObject("Quad");
		SpriteRenderer render = quad.AddComponent<SpriteRenderer>();
		quad.AddComponent<Test1>();
		new GameObject("Gui").AddComponent<test>();
		GameObject sounds = new GameObject("Sounds");
		foreach (string clip in new[] { "jump", "hit" }) sounds.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/" + clip);
		SoundEffManager manager = sounds.AddComponent<SoundEffManager>();
		AudioManager.Instance.Play();

		Wait(1);
		Assert.Same(water, Water.getInstance());
		Assert.InRange(water.transform.localPosition.y, -125f, -121f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), scaled.transform.localScale);
		// After 1 s Test1 has moved the texture offset to (2.1, 0.5), and test has drawn its two
		// labels at x 0 and 270.
		Assert.Equal(new Vector2(2.1f, 0.5f), render.material.GetTextureOffset("_MainTex"));
		Assert.Equal(new[] { ("1234", 0f), ("2345", 270f) }, GUI.drawnLabels.Select(l => (l.text, l.rect.x)));
		Assert.Same(sounds.GetComponents<AudioSource>()[1].clip, manager.getAudioClip("hit"));
		// Clips are looked up by name: an unknown name returns null and logs "NO noneFOUND!".
		Assert.True(manager.isAudioClipExist("jump") && manager.getAudioClip("none") == null);
		Assert.Contains("NO noneFOUND!", EngineHost.DebugRecords);
		// AudioManager logs only its Awake and the Play call, once each.
		Assert.Equal(new[] { "AudioManager Awake", "AudioManager Play" }, EngineHost.DebugRecords.Where(l => l.StartsWith("AudioManager")));
		Wait(0.2f);
		Assert.Equal("FPS: 60", fps.text);
		Wait(3.5f);
		// The water rises from between -125 and -121 at 1 s to between 120 and 121.7 by 4.7 s.
		Assert.InRange(water.transform.localPosition.y, 120f, 121.7f);
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void AppResumeLeavesTutorialPageOpenAndResumesTutorialPlayWithoutCountdownAndTitleIsNotPaused()
	{
		Boot();
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationPause(false);
		// A pause and resume on the title neither pauses the game nor starts a countdown.
		Assert.False(Game.myIsPause || Game.myGameStartCount > 0);
		Click("BtnGameStart");
		Wait(2);
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationPause(false);
		// A resume while a tutorial page is open keeps the page up and the game paused.
		Assert.True(Game.myIsPause && Ui.isTutorialShowing());
		Ok();
		EngineHost.SendApplicationPause(true);
		Assert.True(Game.myIsPause);
		// A resume during tutorial play unpauses at once without a countdown, and the next key
		// press climbs one level.
		EngineHost.SendApplicationPause(false);
		Assert.False(Game.myIsPause || Game.myGameStartCount > 0);
		Keys("L");
		Assert.Equal(1, Level);
	}

	[Fact]
	public void TutorialIgnoresInputAtStartTapsOnCrumblingPlatformAndFromLevelUpAndHelpRunEndsOnTitle()
	{
		Boot(new SaveData { myTutorial = true });
		Click("BtnHelp");
		Wait(0.5f);
		Key(KeyCode.LeftArrow); // TUT_START
		Assert.Equal(0, Level);
		Wait(1.5f);
		Ok();
		Keys("LRL");
		EngineHost.Tap(new Vector3(200, 500)); // left taps are ignored on the crumbling platform, right ones (the pointer's) are not
		EngineHost.Step(2);
		Assert.Equal(3, Level);
		// A tap on the right half climbs onto the crumbling platform, taking the level from 3 to
		// 4.
		EngineHost.Tap(new Vector3(800, 500));
		EngineHost.Step();
		Assert.Equal(4, Level);
		Wait(3);
		Ok();
		Keys("LLR");
		Ok();
		Keys("LLRLR");
		Assert.Equal(ConstentRes.TUT_LEVELUP, TutStep);
		Keys("LL");
		// Two left climbs at the level-up step lead to the fall, so the level is no higher than
		// 10.
		Assert.True(Level <= 10);
		Wait(3);
		Click("GameOver/BtnOK"); // no leaving at the level-up step
		Click("BtnUpgrade");
		// At the level-up step the upgrade popup opens over the game-over screen, which stays up.
		Assert.True(Ui.isGameOverDisplay());
		Click("BtnUpgradeClose"); // kept open until the lesson page is read
		Assert.True(Active("UpgradePopUp"));
		Ok();
		Click("BtnUpgradeClose");
		Ok();
		// After the last page the help tutorial ends at TUT_END on the title instead of starting a
		// run as the first-start tutorial does.
		Assert.Equal(ConstentRes.TUT_END, TutStep);
		Assert.Equal(ConstentRes.UI_STATUS_TITLE, Game.myGameStatus);
		Assert.False(Game.myIsTutorialMode || Ui.isGameOverDisplay());
		Assert.True(GameObject.Find("Title").GetComponent<UITitle>().isShowing());
		Ui.ShowTutorial(); // the whole tutorial from its first page: the last lesson's page is not left on
		Wait(0.5f);
		Assert.True(Active("TutorialPopUp/Page0") && !Active("TutorialPopUp/Page4"));
	}

	[Fact]
	public void PopUpFlagsAndBackgroundFollowTheirEventsAndEscapeClosesOnlyWhatIsOpen()
	{
		Boot(new SaveData { myTutorial = true });
		Key(KeyCode.Escape);
		Assert.True(Ui.isExitPopUpShow());
		// A video started from script blocks the exit popup's cancel until it ends, a second
		// later.
		Ads.setVideorewardCallBack(() => { });
		Ads.showVideo();
		Click("ExitPopUp/BtnCancel"); // ignored while a video plays
		Assert.True(Ui.isExitPopUpShow());
		Wait(1);
		Click("ExitPopUp/BtnCancel");
		Assert.False(Ui.isExitPopUpShow()); // at once, before the hide animation ends
		Wait(0.5f);

		Click("BtnGameStart");
		// 0.45 s after start the background is still opening and arrow keys are ignored; it closes
		// within the next 0.2 s.
		Wait(0.45f);
		Assert.True(Ui.isBGON());
		Key(KeyCode.LeftArrow);
		Key(KeyCode.RightArrow);
		Assert.Equal(0, Level); // no input while the background opens
		RunUntil(() => !Ui.isBGON(), 0.2f);

		ToGameOver(); // the continue popup stays active, hidden and not showing
		Click("BtnUpgrade");
		Key(KeyCode.Escape); // closes the upgrade popup; settings, never shown, leave the status alone
		Assert.Equal(ConstentRes.UI_STATUS_GAMEOVER, Game.myGameStatus);
		Wait(0.5f);
		// Retry starts a fresh run; after closing the options no popup, game-over state or death
		// flag is left.
		Click("BtnRetry");
		RunUntil(() => !Ui.isBGON(), 1);
		Click("BtnOption");
		Key(KeyCode.Escape); // closes settings only: hiding popups that are not showing does nothing
		Wait(0.5f);
		Assert.False(Ui.isOtherPopUpShowing() || Ui.isGameOverDisplay() || Game.myIsGameOver || Chararacter.getInstance().myIsDie);
		Assert.Equal(ConstentRes.UI_STATUS_GAME, Game.myGameStatus);
		Assert.True(Game.myGameStartCount > 0);

		int opened = 0;
		// The open callback runs only when the background has finished: not at 0.45 s but by 0.55
		// s, and exactly once.
		Ui.SetUIBgOpenCallBack(() => opened++);
		Ui.UIBgOpen();
		Wait(0.45f);
		Assert.True(Ui.isBGON() && opened == 0);
		Wait(0.1f);
		Assert.False(Ui.isBGON());
		Assert.Equal(1, opened);
	}

	[Fact]
	public void DisabledAdsShowNothingAndInterstitialComesEveryThirdCallAfterCoolDowns()
	{
		Boot(new SaveData { myTutorial = true });
		Ads.hideBanner(); // shown on the network's first callback
		EngineHost.Records.Clear();
		Ads.myIsEnable = false; // disabled: every show call does nothing
		Ads.showBanner();
		Ads.showInterstitial();
		Ads.showVideo();
		Wait(0.1f);
		Assert.DoesNotContain(EngineHost.Records, r => r.StartsWith("[ads] show"));
		Assert.False(Ads.isVideoAvailable() || Ads.IsBannerShow);
		Ads.myIsEnable = true;

		// With the counter reset to 0, the first two ShowIntertitial calls show nothing and the
		// third shows an interstitial.
		Game.myAdsCount = 0;
		Game.ShowIntertitial();
		Game.ShowIntertitial();
		Assert.False(Printed("[ads] show interstitial"));
		Game.ShowIntertitial();
		// From here on, showInterstitial refuses calls during a cool-down: a call about 1 s and
		// one about 10 s after this interstitial are ignored, and one about 11 s after it is
		// shown.
		Assert.True(Printed("[ads] show interstitial"));
		Wait(1); // shown and closed
		EngineHost.Records.Clear();
		Ads.showInterstitial();
		Wait(9);
		Ads.showInterstitial();
		Assert.False(Printed("[ads] show interstitial"));
		Wait(1);
		Ads.showInterstitial();
		Assert.True(Printed("[ads] show interstitial"));

		// The 11 s wait lets the interstitial cool-down pass before the video case.
		Wait(11);
		Ads.setVideorewardCallBack(() => { });
		Ads.showVideo();
		Wait(0.2f);
		EngineHost.Records.Clear();
		Ads.showInterstitial(); // during the video
		Wait(9.5f); // completed 10 s ago at most
		Ads.showInterstitial();
		Assert.False(Printed("[ads] show interstitial"));
		Wait(1);
		// After a video, a call 9.7 s after it started is still refused, and one 10.7 s after is
		// shown.
		Ads.showInterstitial();
		Assert.True(Printed("[ads] show interstitial"));
	}

	[Fact]
	public void LanguageSwitchTakesListItemsOrIdsAndIgnoresUnknownOnes()
	{
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject labelObj = new GameObject("Label");
		labelObj.transform.parent = uiRoot.transform;
		UILabel label = labelObj.AddComponent<UILabel>();
		// The label is localized by key, so its text shows which language is active.
		labelObj.AddComponent<UIEnhanceLocalize>().key = "txt_setting_bgm";
		EngineHost.Step();
		LanguageManager lang = GenericSingletonClass<LanguageManager>.Instance;
		// Both ids ("hant", "eng") and list item names are accepted; "Deutsch" and the empty
		// string are unknown and leave the previous choice, jap, in place.
		foreach (var (item, id, text) in new[] { ("hant", "hant", "音樂"), ("日本語", "jap", "音楽"), ("Deutsch", "jap", "音楽"), ("", "jap", "音楽"),
			("English", "eng", "Music"), ("繁體中文", "hant", "音樂"), ("eng", "eng", "Music") })
		{
			lang.setLanguage(item);
			// The manager's selected id, EnhanceLocalization's language and the localized label
			// all change together.
			Assert.Equal((id, id, text), (lang.mySelectedLang, EnhanceLocalization.language, label.text));
		}
	}
}
