/*
 * Buys one drop-rate upgrade level while below LEVEL_DROP_CAP. Unlike the other upgrades, it also
 * raises the coin manager's drop rate before incrementing the saved level.
 */
using UnityEngine;

public class BtnLevelDropCallBack : MonoBehaviour {


     private void OnClick()
    {
        if (Game.getInstance().myDropRateLevel < ConstentRes.LEVEL_DROP_CAP)
        {
            // The current level indexes COST_DROP, e.g. level 1 costs COST_DROP[1]. The cap check
            // runs first, so a maxed level never reads the table.
            int cost = ConstentRes.COST_DROP[Game.getInstance().myDropRateLevel];
            if (Game.getInstance().myCoin >= cost)
            {
                Game.getInstance().UseCoin(cost);
                // The live drop rate and the stored myDropRateLevel are raised together here.
                CoinManager.getInstance().AddDropRate();
                Game.getInstance().myDropRateLevel++;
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
