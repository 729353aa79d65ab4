// The main scene "Scene/MainGame2", written as C# (what Unity's scene file would hold). Behaviours start in creation order,
// so the order below is the script execution order the game needs: Chararacter, the camera, the UI scripts and UIManager,
// then Game last. Geometry: the game root, BG and front layers sit at the origin with scale 1; block rows are 240 apart.
using UnityEngine;

public static partial class GameScenes
{
	static void BuildMainGame()
	{
		GameObject root = Obj("Root");
		GameObject bgLayer = Obj("BGLayer");
		GameObject frontLayer = Obj("FrontLayer");

		// ---- the character (first: UIManager.Start and Game.Start use Chararacter.getInstance())
		// Its 120x180 box, standing on a level (y = 240L + 429 at x 220 / 860), overlaps that level's coin (y 240L + 330, 80x80),
		// fire-ball trigger (y 240L + 370, 200x120) and flower (y 240L + 390, 150x150 at scale 0.8), not those one level up,
		// and is hit by a rock falling at x 540 -/+ 300 (120x120) on its own side only.
		GameObject ch = Obj("Chararacter", root, 560, 300, -5);
		ch.tag = "Char";
		Art(ch, "char");
		Animator chAnim = Anim(ch, "Idle", Loop("Idle", 0.5f), Loop("Walk", 0.5f), Clip("Climp", 0.3f), Clip("Jump", 0.3f),
			Loop("Falling", 0.3f), Clip("Stun", 0.4f), Clip("Attack", 0.3f));
		Int(chAnim, "Action", (1, "Walk"), (0, "Idle"));
		ch.AddComponent<Rigidbody2D>();
		ch.AddComponent<SpriteTrail>();
		Box(ch, 120, 180);
		ch.AddComponent<Chararacter>();

		// ---- the camera, its two drop warnings and the big cloud that follows the screen
		GameObject cam = Obj("Main Camera", null, 540, 960, -500);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 960;
		GameObject[] warnings = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			warnings[i] = Obj(i == 0 ? "WarningR" : "WarningL", cam, i == 0 ? 300 : -300, 749, 10, false);
			Art(warnings[i], "warning");
			warnings[i].AddComponent<WarningScreen>();
		}
		Bind(cam.AddComponent<CamControl>(), "myWarningR", warnings[0], "myWarningL", warnings[1]);
		GameObject big = Obj("BigCloud", cam, 0, 0, 100);
		Art(big, "bigcloud");
		GameObject cloud = Obj("Cloud", big);
		SpriteRenderer cloudRender = Art(cloud, "cloud");
		BigCloud bigCloud = big.AddComponent<BigCloud>();
		Bind(bigCloud, "myObj_Cloud", cloud, "myCloudRender", cloudRender);

		// ---- UI (everything under the UI root)
		GameObject ui = Obj("UI Root");
		ui.AddComponent<UIRoot>();

		GameObject uiBg = Obj("UIBackground", ui, 0, 0, 10);
		uiBg.AddComponent<UISprite>();
		Anim(uiBg, null, Clip("UI_Open", 0.5f, (0.5f, "SetOpened")), Clip("UI_Close", 0.5f, (0.5f, "SetClosed")));
		UIPanelControl bgControl = uiBg.AddComponent<UIPanelControl>();

		GameObject white = Obj("WhiteLayer", ui, 0, 0, -50);
		white.AddComponent<UISprite>();
		Animator whiteAnim = Anim(white, null, Clip("UIWhiteLayerFadeIn", 0.3f), Clip("UIWhiteLayerFadeOut", 0.3f));

		// Title. TitleClose (0.4 s, CallBackEvent -> Game.Reset) ends before UI_Open (0.5 s, SetOpened lets play input in).
		GameObject title = Obj("Title", ui);
		Anim(title, null, Clip("TitleShow", 0.5f), Clip("TitleClose", 0.4f, (0.4f, "CallBackEvent")));
		BtnGameStartCallBack tap = Button<BtnGameStartCallBack>(title, 0, -500);
		UISprite tapSprite = tap.gameObject.AddComponent<UISprite>();
		UIButton tapButton = tap.gameObject.AddComponent<UIButton>();
		Button<BtnHelpCallBack>(title, -400, -800);
		Button<BtnShareCallBack>(title, -200, -800);
		Button<BtnCreditCallBack>(title, 0, -800);
		Button<BtnPrivacyCallBack>(title, 200, -800);
		Button<BtnGameCenterCallBack>(title, 400, -800);
		Button<BtnCheatStartCallBack>(title, 400, 800);
		BtnJalritoCallBack jalrito = Button<BtnJalritoCallBack>(title, -400, 800);
		Set(jalrito, "myLbl_Jalrito", Label(jalrito.gameObject, "Label", "Jalrito's\nMode:\nOFF"));
		GameObject[] logos = new GameObject[3];
		string[] logoNames = { "Logo_EN", "Logo_JP", "Logo_TC" };
		for (int i = 0; i < 3; i++)
		{
			logos[i] = Obj(logoNames[i], title, 0, 400, 0, i == 0);
			logos[i].AddComponent<Spine.Unity.SkeletonAnimation>();
		}
		UITitle titleUI = title.AddComponent<UITitle>();
		Bind(titleUI, "myTapSprite", tapSprite, "myTapButton", tapButton, "myLogo_EN", logos[0], "myLogo_JP", logos[1],
			"myLogo_TC", logos[2], "myMist", Sprite(title, "Mist", "mist").gameObject);

		// In-game UI: level label and the option, skip, left and right buttons.
		GameObject inGame = Obj("InGameUI", ui, 0, 0, 0, false);
		UILabel levelLabel = Label(inGame, "LabelLevel", "0", null, 850);
		Set(levelLabel.gameObject.AddComponent<LabelLevel>(), "myLblClass", levelLabel);
		Bind(inGame.AddComponent<UIInGame>(), "myBtn_Option", Button<BtnOptionCallBack>(inGame, 450, 850).gameObject,
			"myBtn_Skip", Button<BtnSkipCallBack>(inGame, -450, 850, false).gameObject);
		Button<BtnLeftCallBack>(inGame, -400, -850);
		Button<BtnRightCallBack>(inGame, 400, -850);

		// Start-up countdown panel.
		GameObject startUp = Obj("StartUpPanel", ui, 0, 0, -10, false);
		UIPanel startUpPanel = startUp.AddComponent<UIPanel>();
		Label(startUp, "LabelStartUp", "3").gameObject.AddComponent<LabelStartUp>();

		// Game over.
		GameObject over = Obj("GameOver", ui, 0, 0, -10, false);
		UIGameOver overUI = over.AddComponent<UIGameOver>();
		Button<BtnRetryCallBack>(over, -200, -300);
		Button<BtnOKCallBack>(over, 200, -300);
		Button<BtnShareGameOverCallBack>(over, 0, -500);
		Button<BtnUpgradeCallBack>(over, -200, -500);
		Bind(overUI, "myHighestScoreLabel", Label(over, "LabelHighest", "0", null, 200), "myCoinGetLabel", Label(over, "LabelCoin", "0", null, 50),
			"myBtnMovie", Button<BtnMovieCallBack>(over, 200, -500).gameObject, "myTitleSprite", Sprite(over, "TitleSprite", "GAME OVER"),
			"myTutCirlce", Sprite(over, "TutCircle", "tut_circle", false).gameObject);

		// Upgrade popup: one row per skill (each a UILevelButton with UIButton, a 3D collider and its labels).
		GameObject upgrade = Obj("UpgradePopUp", ui, 0, 0, -20, false);
		UIUpgradePopUp upgradeUI = upgrade.AddComponent<UIUpgradePopUp>();
		UILevelButton[] rows =
		{
			Row(Button<BtnLevelTimeCallBack>(upgrade, 0, 300).gameObject, "txt_upgradeTime"), Row(Button<BtnLevelCoinCallBack>(upgrade, 0, 100).gameObject, "txt_upgradeCoin"),
			Row(Button<BtnLevelBoostCallBack>(upgrade, 0, -100).gameObject, "txt_upgradeBoost"), Row(Button<BtnLevelDropCallBack>(upgrade, 0, -300).gameObject, "txt_upgradeDrop"),
		};
		Button<BtnUpgradeCloseCallBack>(upgrade, 400, 500);
		Bind(upgradeUI, "myBtnTime", rows[0], "myBtnCoin", rows[1], "myBtnBoost", rows[2], "myBtnDrop", rows[3],
			"myTutCircle", Sprite(upgrade, "TutCircle", "tut_circle", false).gameObject);

		// Settings popup: animator int "Status" 1 shows, 0 hides (HideEvent at the end).
		GameObject setting = Obj("SettingPopUp", ui, 0, 0, -30, false);
		Animator settingAnim = Anim(setting, null, Clip("SettingShow", 0.3f), Clip("SettingHide", 0.3f, (0.3f, "HideEvent")));
		Int(settingAnim, "Status", (1, "SettingShow"), (0, "SettingHide"));
		UISlider bgm = Obj("SliderBGM", setting, 0, 200).AddComponent<UISlider>();
		SlideBgm slideBgm = bgm.gameObject.AddComponent<SlideBgm>();
		Set(slideBgm, "mySlider", bgm);
		bgm.onChange.Add(new EventDelegate(slideBgm.OnValueChange));
		UISlider sfx = Obj("SliderSFX", setting, 0, 0).AddComponent<UISlider>();
		SlideSFX slideSfx = sfx.gameObject.AddComponent<SlideSFX>();
		Set(slideSfx, "mySlider", sfx);
		sfx.onChange.Add(new EventDelegate(slideSfx.OnValueChange));
		Label(setting, "LabelBGM", "", "txt_setting_bgm", 250);
		Label(setting, "LabelSFX", "", "txt_setting_sfx", 50);
		UIPopupList languages = Obj("LanguageList", setting, 0, -200).AddComponent<UIPopupList>();
		languages.items.AddRange(new[] { "English", "日本語", "繁體中文" });
		languages.Set("English", false);
		languages.gameObject.AddComponent<UIDropDownList>();
		Button<BtnSettingCloseCallBack>(setting, 400, 400);
		UISettingPopUp settingUI = setting.AddComponent<UISettingPopUp>();
		Bind(settingUI, "myBGMSlider", bgm, "mySFXSlider", sfx, "myTitleSprite", Sprite(setting, "TitleSprite", "setting"), "myPopUpList", languages);

		// Popups.
		UIPopUp continuePopUp = PopUp<UIPopUp>(ui, "ContinuePopUp", "txt_continue");
		UIPopUp rateUsPopUp = PopUp<UIPopUp>(ui, "RateUsPopUp", null); // title and content get UIManager's texts
		Label(rateUsPopUp.gameObject, "Message", "", "txt_rateUs", -50);
		UIPopUpExit exitPopUp = PopUp<UIPopUpExit>(ui, "ExitPopUp", "txt_exit");

		// Tutorial: five pages (page 1 has a Japanese/Chinese and an other-language variant); OK goes on.
		UITutorial tutorial = PopUp<UITutorial>(ui, "TutorialPopUp", null, false);
		GameObject[] pages = new GameObject[5];
		for (int i = 0; i < 5; i++) pages[i] = Sprite(tutorial.gameObject, "Page" + i, "tut_" + i, false).gameObject;
		Bind(tutorial, "myTutObj", pages, "myObj_Tut2Language",
			new[] { Sprite(pages[1], "Lang_JP_TC", "tut_1_jp", false).gameObject, Sprite(pages[1], "Lang_EN", "tut_1_en", false).gameObject });
		GameObject pointer = Sprite(ui, "TutPointer", "tut_pointer", false).gameObject;
		GameObject talk = Obj("TutorialTalk", ui, 0, 300, -40, false);
		UILabel talkLabel = Label(talk, "Label", "", "");
		TutorialTalk talkUI = talk.AddComponent<TutorialTalk>();
		Set(talkUI, "myLocal", talkLabel.GetComponent<UIEnhanceLocalize>());

		Label(ui, "LabelFPS", "FPS: 60", null, 900).gameObject.AddComponent<LabelFPS>();
		UILabel debugLevel = Label(ui, "LabelDebugLevel", "0", null, 800);

		UIManager manager = Obj("UIManager", ui).AddComponent<UIManager>();
		Bind(manager, "myUIBgController", bgControl, "myUIStartUpPanel", startUpPanel, "myGameoverUI", overUI, "myTitleUI", titleUI,
			"myUpgradePopUp", upgradeUI, "mySettingPopUp", settingUI, "myInGameUI", inGame, "myContinuePopUpUI", continuePopUp,
			"myRateUsPopUpUI", rateUsPopUp, "myWhiteAnimtor", whiteAnim, "myExitPopUpUI", exitPopUp, "myUITutorial", tutorial,
			"myTutPointer", pointer, "myTutTalk", talkUI,
			"myInGmeWebViewScource", Resources.Load<GameObject>("Prefab/InGameWebView").GetComponent<InGameWebView>());

		// ---- Game last: its Start (Init) needs the character, camera, title and UIManager started.
		Bind(Obj("Game").AddComponent<Game>(), "myRootObj", root, "myUIRootObj", ui, "myBGLayerObj", bgLayer,
			"myFrontLayerObj", frontLayer, "myCloudClass", bigCloud, "myLbl_DebugLevel", debugLevel);
	}

	/// <summary>An upgrade row on a button object: UISprite, UIButton, 3D collider, UILevelButton and its four labels; the name follows the language.</summary>
	static UILevelButton Row(GameObject button, string nameKey)
	{
		button.AddComponent<UISprite>();
		button.AddComponent<UIButton>();
		button.AddComponent<BoxCollider>();
		UILevelButton row = button.AddComponent<UILevelButton>();
		Bind(row, "myLbl_Name", Label(button, "Name", "", nameKey, 40), "myLbl_level", Label(button, "Level", "Lv.0", null, 0),
			"myLbl_Desc", Label(button, "Desc", "", null, -20), "myLbl_Cost", Label(button, "Cost", "0", null, -40));
		return row;
	}
}
