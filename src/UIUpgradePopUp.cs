using UnityEngine;

/// <summary>
/// Upgrade popup with one row per skill (time, coin, boost, drop), shown by toggling its GameObject.
/// </summary>
public class UIUpgradePopUp : MonoBehaviour {
	[SerializeField] UILevelButton myBtnTime;
	[SerializeField] UILevelButton myBtnCoin;
	[SerializeField] UILevelButton myBtnBoost;
	[SerializeField] UILevelButton myBtnDrop;
	[SerializeField] GameObject myTutCircle;

	public bool myIsShowing;

	/// <summary>
	/// Binds the rows with their localized names. It reads no Game state, as UIManager calls it
	/// before Game has started.
	/// </summary>
	public void Init()
	{
		myBtnTime.Init(EnhanceLocalization.Get("txt_upgradeTime"));
		myBtnCoin.Init(EnhanceLocalization.Get("txt_upgradeCoin"));
		myBtnBoost.Init(EnhanceLocalization.Get("txt_upgradeBoost"));
		myBtnDrop.Init(EnhanceLocalization.Get("txt_upgradeDrop"));
	}

	/// <summary>
	/// Shows the rows up to date; in the tutorial's level-up
	/// step it also opens tutorial page 3.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		myIsShowing = true;
		for(int i = ConstentRes.SKILL_TIME; i <= ConstentRes.SKILL_DROP; i++)
		{
			UpdateContent(i);
		}
		if(Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
		{
			UIManager.getInstance().ShowTutorialWithIndex(3);
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		myIsShowing = false;
	}

	/// <summary>
	/// Level, next cost (or MAX at the cap) and whether the row can be bought now.
	/// </summary>
	public void UpdateContent(int index)
	{
		Game game = Game.getInstance();
		UILevelButton btn;
		int level, cap;
		int[] costs;
		if(index == ConstentRes.SKILL_TIME) { btn = myBtnTime; level = game.myTimeLevel; cap = ConstentRes.LEVEL_TIME_CAP; costs = ConstentRes.COST_TIME; }
		else if(index == ConstentRes.SKILL_COIN) { btn = myBtnCoin; level = game.myCoinLevel; cap = ConstentRes.LEVEL_COIN_CAP; costs = ConstentRes.COST_COIN; }
		else if(index == ConstentRes.SKILL_BOOST) { btn = myBtnBoost; level = game.myBoostLevel; cap = ConstentRes.LEVEL_BOOST_CAP; costs = ConstentRes.COST_BOOST; }
		else if(index == ConstentRes.SKILL_DROP) { btn = myBtnDrop; level = game.myDropRateLevel; cap = ConstentRes.LEVEL_DROP_CAP; costs = ConstentRes.COST_DROP; }
		else { return; }

		bool isMax = level >= cap;
		int cost = isMax ? 0 : costs[level];
		btn.UpdateContent("Lv." + level, "", isMax ? "MAX" : "" + cost);
		btn.SetTouchEnable(!isMax && game.myCoin >= cost);
	}

	public void ShowTutCircle(bool flag)
	{
		myTutCircle.SetActive(flag);
	}
}
