// Runs as the player plays them: climbing, platforms, obstacles, death and continue, game over, upgrades and the title's
// modes; then the rules they rest on (reward, upgrade purchase, drop rate, stage generator, platform, character, continue).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : World
{
	static Chararacter Char => Chararacter.getInstance();
	static StageManager Stage => StageManager.getInstance();
	static Block Blk(int level, int dir) => Stage.getLevelBlock(level, dir).GetComponent<Block>();
	static string Text(string name) => GameObject.Find(name).GetComponent<UILabel>().text;
	static SaveData Saved => SaveDataManager.LoadEncryptData<SaveData>("SaveData");
	static SaveData Played(int coins = 0) => new SaveData { myTutorial = true, myCoin = coins };

	/// <summary>Active, and for a popup also flagged showing (a hidden popup's object may stay active).</summary>
	static bool Shown(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && (go.GetComponent<UIPopUp>() == null || go.GetComponent<UIPopUp>().myIsShowing);
	}

	/// <summary>A tap on the left (-1) or right (1) half, below the top band unless y says otherwise, then time to land.</summary>
	static void Tap(int dir, float y = 600)
	{
		EngineHost.Tap(new Vector3(dir < 0 ? 200 : 880, y));
		EngineHost.Step();
		Wait(0.15f);
	}

	/// <summary>Both sides of a level safe with no timer, then the given obstacle kinds (0 none) on the left and right.</summary>
	static void Row(int level, int left = 0, int right = 0)
	{
		Stage.ChangeSafeLevel(level);
		if (left > 0) Blk(level, -1).GenObstacle(left);
		if (right > 0) Blk(level, 1).GenObstacle(right);
	}

	/// <summary>Climbs onto flowers on the next level and, when the continue popup comes, cancels it: the game-over screen.</summary>
	static void DieAndCancel()
	{
		Row(Char.getMyLevel() + 1, 1, 1);
		Tap(-1);
		RunUntil(() => Shown("ContinuePopUp"), 2);
		Click("ContinuePopUp/BtnCancel");
		RunUntil(() => Shown("GameOver"), 2);
	}

	// ---------------------------------------------------------------- jobs

	[Fact]
	public void RunClimbsATapCrumblesStoneBlocksFireBallStunsFlowerKills()
	{
		StartRun(new SaveData { myTutorial = true, myDropLevel = 10 });
		Assert.False(GameObject.Find("Title").GetComponent<UITitle>().isShowing());
		Assert.Equal(0, Char.getMyLevel());
		for (int i = 0; i < 8; i++) CoinManager.getInstance().AddDropRate(); // 52 + 8 * 6: a broken stone always drops a coin
		Row(1); Row(2, left: 3); Row(3); Row(4); Row(5, left: 5); Row(6); Row(7, 1, 1);
		Blk(4, 1).setTimer(0.5f);

		Tap(-1);
		Assert.Equal((1, -1), (Char.getMyLevel(), Char.getMyDir()));
		Tap(-1, 1900); // the top band is for the buttons
		Assert.Equal(1, Char.getMyLevel());
		Key(KeyCode.LeftArrow); // the stone is hit, not climbed; it breaks and drops a coin
		Wait(0.15f);
		Assert.Equal((1, ConstentRes.STATUS_SAFE), (Char.getMyLevel(), Blk(2, -1).getStatus()));
		Key(KeyCode.LeftArrow);
		Wait(0.15f);
		Assert.Equal((2, 1), (Char.getMyLevel(), Game.myExtraCoin));
		Click("BtnRight");
		Wait(0.15f);
		Key(KeyCode.RightArrow);
		Wait(0.15f);
		Assert.Equal((4, 1), (Char.getMyLevel(), Char.getMyDir()));
		Wait(0.5f); // the platform shakes, crumbles and drops the character a level
		Assert.Equal(ConstentRes.STATUS_FALL, Blk(4, 1).getStatus());
		Wait(0.3f);
		Assert.Equal((3, "4"), (Char.getMyLevel(), Text("LabelLevel"))); // the label keeps the highest
		Assert.False(Blk(4, 1).gameObject.activeSelf);
		Click("BtnLeft");
		Wait(0.15f);
		Click("BtnLeft");
		Wait(0.15f);
		Assert.Equal(5, Char.getMyLevel());
		Wait(0.1f); // the trigger drops a rock on one side, with that side's warning shown
		int rockDir = GameObject.Find("WarningL") != null ? -1 : 1;
		Assert.Null(GameObject.Find(rockDir < 0 ? "WarningR" : "WarningL"));
		Assert.Contains(4f, new[] { Blk(12, -1).getMaxTime(), Blk(12, 1).getMaxTime() }); // a safe 4-second step 7 levels up
		Tap(rockDir);
		Assert.Equal((6, rockDir), (Char.getMyLevel(), Char.getMyDir()));
		RunUntil(() => Printed("[sound] play sfx_dropCrush"), 5); // stunned
		Assert.True(Printed("[sound] play sfx_hit"));
		Assert.True(Camera.main.transform.localPosition.y > 6 * 240 + 149 + 200, "the camera follows");
		Assert.Equal("6", Text("LabelLevel"));
		Wait(0.5f);
		Assert.Null(GameObject.Find(rockDir < 0 ? "WarningL" : "WarningR")); // the rock has passed
		Tap(1);
		Assert.False(Char.gameObject.activeSelf); // the flower's kiss, then death
		Assert.False(Char.myIsDie);
		Wait(0.6f);
		Assert.True(Char.myIsDie);
	}

	[Fact]
	public void FifthDeathAsksRateUsThenContinueVideoResumesFromHighestAfterCountdown()
	{
		StartRun(new SaveData { myTutorial = true, myRateUsCount = 4 });
		Row(1); Row(2); Row(3, 1, 1);
		Tap(-1); Tap(1); Tap(-1);
		RunUntil(() => Shown("RateUsPopUp"), 2);
		Assert.False(Shown("ContinuePopUp"));
		Click("RateUsPopUp/BtnOK");
		Assert.True(Printed("[url] market://details?id=com.example.climber"));
		RunUntil(() => Shown("ContinuePopUp"), 1);
		Click("ContinuePopUp/BtnOK");
		Assert.True(Printed("[ads] show video"));
		RunUntil(() => Game.myIsContinued, 2);
		Assert.Equal((2, true, false), (Char.getMyLevel(), Char.gameObject.activeSelf, Shown("ContinuePopUp")));
		Tap(-1); // the countdown holds play
		Assert.Equal(2, Char.getMyLevel());
		RunUntil(() => Game.myGameStartCount <= 0, 3.5f);
		Assert.Equal((ConstentRes.UI_STATUS_GAME, false), (Game.myGameStatus, Game.myIsPause));
		Tap(-1); // the levels above the highest were made safe: the flowers are gone
		Assert.Equal((3, true), (Char.getMyLevel(), Char.gameObject.activeSelf));
		Row(4, 1, 1);
		Tap(1); // a continued run ends at the next death
		RunUntil(() => Shown("GameOver"), 3);
		Assert.False(Shown("ContinuePopUp"));
		Click("GameOver/BtnOK");
		Key(KeyCode.Escape); // the rate-us popup hidden at once no longer counts as open
		Assert.True(UIManager.getInstance().isExitPopUpShow());
	}

	[Fact]
	public void GameOverPaysCountsUpSavesAndRetryMovieAndOKWork()
	{
		int Ads() => EngineHost.Records.Count(r => r == "[ads] show interstitial");
		StartRun(new SaveData { myTutorial = true, myCoin = 100, myBoostLevel = 10, myCoinLevel = 10 });
		Assert.Equal((0, 2), (Ads(), Game.myAdsCount));
		DieAndCancel(); // highest 100: 10 steps of 1, +50 % coin level
		Assert.Equal("100", Text("LabelHighest"));
		var shown = new HashSet<string>();
		for (int i = 0; i < 30; i++, EngineHost.Step()) shown.Add(Text("LabelCoin"));
		Assert.Contains("15", shown);
		Assert.True(shown.Count > 3, "counts up");
		Assert.Equal((115, 115), (Game.myCoin, Saved.myCoin));
		Assert.Equal((1, 0), (Ads(), Game.myAdsCount)); // the third call: title, the hidden count-up at start, this one

		Click("BtnRetry");
		RunUntil(() => Game.myGameStatus == ConstentRes.UI_STATUS_GAME && !UIManager.getInstance().isBGON(), 2);
		Assert.False(Shown("GameOver"));
		DieAndCancel();
		Wait(1);
		Assert.Equal(130, Game.myCoin);
		Assert.Equal((1, 1), (Ads(), Game.myAdsCount));

		Click("BtnMovie");
		RunUntil(() => Game.myIsReward, 2);
		Wait(1);
		Assert.Equal(("30", 145, 145), (Text("LabelCoin"), Game.myCoin, Saved.myCoin));
		Assert.Null(GameObject.Find("BtnMovie")); // once a run
		Click("GameOver/BtnOK");
		Assert.True(GameObject.Find("Title").GetComponent<UITitle>().isShowing());
		Assert.Equal(ConstentRes.UI_STATUS_TITLE, Game.myGameStatus);
	}

	[Fact]
	public void UpgradesSpendAndSaveThenStartHigherWithLongerTimersAndMoreDrops()
	{
		StartRun(Played(199));
		DieAndCancel(); // + 1
		Click("BtnUpgrade");
		Assert.True(Shown("UpgradePopUp"));
		foreach (string b in new[] { "BtnLevelTime", "BtnLevelCoin", "BtnLevelBoost", "BtnLevelDrop" }) Click(b);
		SaveData s = Saved;
		Assert.Equal((0, 1, 1, 1, 1), (Game.myCoin, Game.myTimeLevel, Game.myCoinLevel, Game.myBoostLevel, Game.myDropRateLevel));
		Assert.Equal((0, 1, 1, 1, 1), (s.myCoin, s.myTimeLevel, s.myCoinLevel, s.myBoostLevel, s.myDropLevel));
		Assert.Equal(13, CoinManager.getInstance().getDropRate());

		Click("BtnUpgradeClose");
		Click("BtnRetry");
		RunUntil(() => !UIManager.getInstance().isBGON(), 2);
		Assert.Equal((11, 10), (Char.getMyLevel(), Game.myHighestLevel)); // LEVEL_BOOST_EACH * 1, on the next level
		var timed = Enumerable.Range(14, 7).SelectMany(l => new[] { Blk(l, -1), Blk(l, 1) })
			.Where(b => b.gameObject.activeSelf && b.getObsType() != 2).ToList();
		Assert.NotEmpty(timed);
		Assert.All(timed, b => Assert.Equal(1.43f, b.getMaxTime(), 3));
	}

	[Fact]
	public void JalritoSteersLeftTapsToTheSafeSideCheatHasNoTimersGameCenterOpensAdDebug()
	{
		Boot(Played());
		Click("BtnGameCenter");
		Assert.True(Printed("[ads] mediation test suite"));
		Click("BtnJalrito");
		Assert.Equal("Jalrito's\nMode:\nON", Text("BtnJalrito/Label"));
		Click("BtnJalrito");
		Assert.Equal(("Jalrito's\nMode:\nOFF", false), (Text("BtnJalrito/Label"), Game.myIsJalritoMode));
		Click("BtnJalrito");
		Click("BtnCheatStart");
		RunUntil(() => Game.myGameStatus == ConstentRes.UI_STATUS_GAME && !UIManager.getInstance().isBGON(), 3);
		for (int i = 0; i < 4; i++) Tap(-1); // left taps take a safe side
		Assert.Equal(4, Char.getMyLevel());
		var blocks = Enumerable.Range(1, Stage.getNumLevel()).SelectMany(l => new[] { Blk(l, -1), Blk(l, 1) }).ToList();
		// generated rows and the rows behind the character put back to normal; the crumbler obstacle keeps its own timer
		Assert.All(blocks.Where(b => b.gameObject.activeSelf && b.getObsType() != 2), b => Assert.Equal(-1f, b.getMaxTime()));

		Row(5);
		Blk(5, -1).setBlockActive(false);
		Tap(-1);
		Assert.Equal((5, 1), (Char.getMyLevel(), Char.getMyDir()));
		Tap(1);
		Assert.True(Char.myIsDie);
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void GameOverPaysStepTiersCoinBonusExtraCoinsMovieRateOnceAndAtLeastOne()
	{
		StartRun(new SaveData { myTutorial = true, myCoinLevel = 2 });
		int Pay(int highest, int extra)
		{
			int before = Game.myCoin;
			Game.myHighestLevel = highest;
			Game.myExtraCoin = extra;
			Game.GameOver();
			Wait(0.7f);
			Assert.Equal(Game.myCoin, Saved.myCoin);
			return Game.myCoin - before;
		}
		Game.myMovieRewardRate = 2;
		Assert.Equal((84 + 3) * 2, Pay(450, 3)); // 45 steps: 19 x 1 + 20 x 2 + 6 x 3 = 77, +10 %, + extra, x movie
		Assert.Equal(1, Pay(10, 0)); // the movie rate was for one payout
		Assert.Equal(1, Pay(9, 0)); // no step: still 1
		Assert.Equal(450, Saved.myHighestLevel);
	}

	[Fact]
	public void UpgradeCostsFollowTheTableAndTooFewCoinsOrTheCapChangeNothing()
	{
		StartRun(new SaveData { myTutorial = true, myCoinLevel = 9, myBoostLevel = 10 });
		DieAndCancel();
		Click("BtnUpgrade");
		Game.myCoin = 50 + 150 + 374;
		Click("BtnLevelTime");
		Click("BtnLevelTime");
		Assert.Equal((2, 374), (Game.myTimeLevel, Game.myCoin));
		Click("BtnLevelTime"); // 375
		Click("BtnLevelCoin"); // 9650
		Click("BtnLevelBoost"); // at the cap
		SaveData s = Saved;
		Assert.Equal((2, 9, 10, 374), (Game.myTimeLevel, Game.myCoinLevel, Game.myBoostLevel, Game.myCoin));
		Assert.Equal((2, 9, 10, 374), (s.myTimeLevel, s.myCoinLevel, s.myBoostLevel, s.myCoin));
		Assert.Equal(("Lv.2", "375", "MAX"), (Text("BtnLevelTime/Level"), Text("BtnLevelTime/Cost"), Text("BtnLevelBoost/Cost")));
	}

	[Fact]
	public void DropRateIsTenPlusThreeALevelAndOneMoreFromEveryThirdLevel()
	{
		Boot(new SaveData { myDropLevel = 4 });
		CoinManager coins = CoinManager.getInstance();
		Assert.Equal(10 + 3 + 3 + 3 + 4, coins.getDropRate());
		coins.AddDropRate(); // buying level 5, before the level is raised
		Game.myDropRateLevel = 5;
		Assert.Equal(27, coins.getDropRate());
		coins.CalDropRate();
		Assert.Equal(27, coins.getDropRate());
	}

	[Fact]
	public void RowsAreSafeBelowStartPlusFourThenTimedByTierAndTimeUpgradeAndTutorialRowsAreFixed()
	{
		Boot(Played());
		Game.myTimeLevel = 2;
		Stage.Reset(0);
		for (int i = 0; i < 30; i++) Stage.GenBlock();
		float Timer(int l) => new[] { Blk(l, -1), Blk(l, 1) }.First(b => b.gameObject.activeSelf && b.getObsType() != 2).getMaxTime();
		for (int l = 1; l <= 3; l++) Assert.Equal(-1f, Timer(l));
		foreach ((int l, float t) in new[] { (4, 1.4f), (60, 1.4f), (71, 1.1f), (121, 0.8f), (161, 0.5f), (301, 0.3f) })
			Assert.Equal(t + 0.06f, Timer(l), 3);

		Game.myIsTutorialMode = true;
		Stage.Reset(0);
		int[] dirs = { 0, 0, 0, 0, -1, 1, -1, 1, 0, 1 };
		for (int l = 1; l <= 10; l++)
		{
			Assert.Equal((dirs[l - 1] <= 0, dirs[l - 1] >= 0), (Blk(l, -1).gameObject.activeSelf, Blk(l, 1).gameObject.activeSelf));
			Assert.Equal(-1f, Timer(l));
		}
		// the lesson's crumbler, stone and flower
		Assert.Equal((0.3f, ConstentRes.STATUS_RETURN, ConstentRes.STATUS_DIE), (Blk(4, 1).getMaxTime(), Blk(7, -1).getStatus(), Blk(9, 1).getStatus()));
	}

	[Fact]
	public void RowsAreLeftOnlyAsOftenAsRightOnlyAndObstacleKindsFollowHeight()
	{
		Boot(Played());
		Char.myLevel = 90; // obstacle kinds up to the cap: 90 % 200 / 30 + 1 = 4 -> 3 (stones of 1 and 2 hp, fire-balls)
		Stage.Reset(0);
		for (int i = 0; i < 49; i++) Stage.GenBlock();
		bool On(int l, int d) => Blk(l, d).gameObject.activeSelf;
		int[] Kinds(int from, int to) => Enumerable.Range(from, to - from + 1).SelectMany(l => new[] { Blk(l, -1), Blk(l, 1) })
			.Select(b => b.getObsType()).Distinct().ToArray();
		int left = Enumerable.Range(4, 196).Count(l => On(l, -1) && !On(l, 1)), right = Enumerable.Range(4, 196).Count(l => !On(l, -1) && On(l, 1));
		Assert.True(left * 3 > right * 2 && right * 3 > left * 2, $"left only {left}, right only {right}");
		Assert.All(Enumerable.Range(201, 200), l => Assert.True(On(l, -1) && On(l, 1))); // a one-sided row gets a crumbler opposite
		Assert.DoesNotContain(1, Kinds(1, 20)); // no flowers or crumblers beside a path up to 20
		Assert.DoesNotContain(2, Kinds(1, 20));
		Assert.Superset(new HashSet<int> { 1, 2, 3, 4, 5 }, Kinds(21, 199).ToHashSet()); // every kind below 200
		Assert.DoesNotContain(4, Kinds(401, 500)); // no 2-hp stones above 400
		Assert.Contains(3, Kinds(401, 500));
	}

	[Fact]
	public void PlatformCrumblesOnlyWithATimerAndAStoneTakesItsHpBeforeTurningSafeWithACoin()
	{
		Boot(new SaveData { myDropLevel = 10 });
		for (int i = 0; i < 8; i++) CoinManager.getInstance().AddDropRate(); // 100: a broken stone always drops a coin
		Block b = Blk(5, -1);
		b.setBlockActive(true);
		b.setTimer(-1);
		b.StartToBreak();
		b.Process(5);
		Assert.Equal(ConstentRes.STATUS_SAFE, b.getStatus());
		b.setTimer(0.5f);
		b.Process(1); // not started
		b.StartToBreak();
		b.Process(0.3f);
		Assert.Equal(ConstentRes.STATUS_SAFE, b.getStatus());
		b.Process(0.3f);
		Assert.Equal(ConstentRes.STATUS_FALL, b.getStatus());
		Wait(0.5f); // the break clip hides it
		Assert.False(b.gameObject.activeSelf);
		b.GenObstacle(3);
		b.RemoveObstacle(); // a fallen platform stays fallen
		Assert.Equal(ConstentRes.STATUS_FALL, b.getStatus());

		Block s = Blk(6, 1);
		s.setBlockActive(true);
		s.GenObstacle(4);
		s.HitObstacle();
		Assert.Equal((ConstentRes.STATUS_RETURN, true), (s.getStatus(), s.myObstacleClass != null));
		s.HitObstacle();
		Assert.Equal((ConstentRes.STATUS_SAFE, null), (s.getStatus(), s.myObstacleClass));
		Assert.NotNull(GameObject.Find("Coin_6"));
		s.GenObstacle(1);
		Assert.Equal(ConstentRes.STATUS_DIE, s.getStatus());
		s.RemoveObstacle();
		Assert.Equal(ConstentRes.STATUS_SAFE, s.getStatus());

		DefendBlock stone = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/DefendBlock"))).GetComponent<DefendBlock>();
		stone.setMaxHp(2);
		EngineHost.Step(); // its first frame keeps the hp it was given
		Assert.Equal((2f, 2f), (stone.myHp, stone.myMaxHp));
	}

	[Fact]
	public void TowerPiecesTakeTheTypeOfTheCameraHeight()
	{
		Boot(Played());
		Transform root = Game.getRootObject().transform;
		int before = root.childCount;
		CamControl.getInstance().transform.localPosition = new Vector3(0, 200 * 480, 0); // 200 levels up: the second type
		TowerManager.getInstance().Process(0);
		Assert.Equal(5, root.childCount - before);
		for (int i = before; i < root.childCount; i++) Assert.StartsWith("Tower_2_", root.GetChild(i).name);
	}

	[Fact]
	public void CharacterFallsPastMissingPlatformsToTheGroundStunHoldsMovesAndAttacksAndFallingOffScreenDies()
	{
		StartRun();
		Row(1);
		Blk(1, -1).setBlockActive(false);
		Tap(-1);
		Wait(0.3f); // nothing there: back to the ground, alive
		Assert.Equal((0, true, false), (Char.getMyLevel(), Char.gameObject.activeSelf, Char.myIsDie));
		Tap(1);
		Row(2, left: 3);
		Char.Stun();
		Tap(-1); // no attack and no move while stunned
		Tap(1);
		Assert.Equal((1, ConstentRes.STATUS_RETURN), (Char.getMyLevel(), Blk(2, -1).getStatus()));
		Wait(0.4f);
		Tap(-1);
		Assert.Equal((1, ConstentRes.STATUS_SAFE), (Char.getMyLevel(), Blk(2, -1).getStatus()));
		Row(3);
		Blk(3, 1).setBlockActive(false);
		Tap(-1);
		Tap(1); // a missed platform: down to the level below, on that side
		Wait(0.3f);
		Assert.Equal((2, 1), (Char.getMyLevel(), Char.getMyDir()));

		Row(3); Row(4); Row(5);
		Tap(-1); Tap(-1); Tap(-1);
		Wait(0.5f); // the camera catches up
		for (int l = 1; l <= 5; l++) Blk(l, -1).setBlockActive(false);
		Char.CheckOnFloor();
		RunUntil(() => Char.myIsDie, 3);
		Assert.True(Printed("[sound] play sfx_chickDie"));
	}

	[Fact]
	public void BoostedRunFallingBelowItsStartLevelFallsOffScreenAndDies()
	{
		StartRun(new SaveData { myTutorial = true, myBoostLevel = 1 });
		Row(12); Row(13); Row(14);
		Tap(-1); Tap(-1); Tap(-1);
		Wait(0.5f);
		for (int l = 11; l <= 14; l++) Blk(l, -1).setBlockActive(false);
		Char.CheckOnFloor(); // down past level 11, where the stage begins
		RunUntil(() => Char.myIsDie, 3);
	}

	[Fact]
	public void ContinueCancelEndsTheRunAndRateUsShowsOnceAtTheFifthDeath()
	{
		StartRun(new SaveData { myTutorial = true, myRateUsCount = 3 });
		DieAndCancel(); // the fourth death
		Assert.False(Shown("ContinuePopUp"));
		Assert.Equal(ConstentRes.UI_STATUS_GAMEOVER, Game.myGameStatus);
		Click("BtnRetry");
		RunUntil(() => !UIManager.getInstance().isBGON(), 2);
		Row(1, 1, 1);
		Tap(-1);
		RunUntil(() => Shown("RateUsPopUp"), 2);
		Click("RateUsPopUp/BtnCancel"); // closing it goes on with the death: the continue offer
		RunUntil(() => Shown("ContinuePopUp"), 1);
		Assert.False(Printed("[url] market"));
		Assert.Equal(5, Saved.myRateUsCount);
		Assert.False(Game.isRateShow());
	}

	[Fact]
	public void AdsOffOnServerStartNoSdkAndDeathGoesStraightToGameOver()
	{
		Serve(root => Edit(SettingsFile(root), "\"ENABLE_ADS\": \"1\"", "\"ENABLE_ADS\": \"0\""));
		StartRun();
		Assert.False(Printed("[ads] start") || Printed("[ads] fetch")); // the SDK is not started
		Row(1, 1, 1);
		Tap(-1);
		RunUntil(() => Shown("GameOver"), 3);
		Assert.False(Shown("ContinuePopUp"));
	}
}
