/*
 * Buys one time upgrade level while below LEVEL_TIME_CAP. If the coins cover the cost for the
 * current level, it spends them, raises the level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelTimeCallBack : MonoBehaviour {



    private void OnClick()
    {
        if (Game.getInstance().myTimeLevel < ConstentRes.LEVEL_TIME_CAP)
        {
            // The current level indexes COST_TIME, e.g. level 0 costs COST_TIME[0]. The cap check
            // runs first, so a maxed level never reads the table.
            int cost = ConstentRes.COST_TIME[Game.getInstance().myTimeLevel];
            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myTimeLevel++;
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
