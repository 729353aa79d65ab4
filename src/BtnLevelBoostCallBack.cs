/*
 * Buys one boost upgrade level while below LEVEL_BOOST_CAP. If the coins cover the cost for the
 * current level, it spends them, raises the level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelBoostCallBack : MonoBehaviour {


     private void OnClick()
    {
        if (Game.getInstance().myBoostLevel < ConstentRes.LEVEL_BOOST_CAP)
        {
            // The current level indexes the cost table, e.g. level 0 costs COST_BOOST[0]. The cap
            // check runs first, so a maxed level never reads the table.
            int cost = ConstentRes.COST_BOOST[Game.getInstance().myBoostLevel];
            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myBoostLevel++;
                UIManager.getInstance().UpdateUpgradePopup(ConstentRes.SKILL_ALL); 
                Game.getInstance().SaveGame();
                GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_SKILLUP);
            }
            else
            {
                // With too few coins only the plain button sound plays; at the cap nothing happens
                // at all.
                GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
            }
        }
    }
}
