/*
 * Buys one coin upgrade level while below LEVEL_COIN_CAP. If the coins cover the cost for the
 * current level, it spends them, raises the level, refreshes the upgrade popup and saves.
 */
using UnityEngine;

public class BtnLevelCoinCallBack : MonoBehaviour {


     private void OnClick()
    {
        if (Game.getInstance().myCoinLevel < ConstentRes.LEVEL_COIN_CAP)
        {
            // The current level indexes the cost table, e.g. level 2 costs COST_COIN[2]. The cap
            // check runs first, so a maxed level never reads the table.
            int cost = ConstentRes.COST_COIN[Game.getInstance().myCoinLevel];
            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                Game.getInstance().myCoinLevel++;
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
