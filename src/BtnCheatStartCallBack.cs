/*
 * Starts a game with the cheat-level flag set. It hides the title, switches the status to in-game
 * and plays the title button sound.
 */
using UnityEngine;

public class BtnCheatStartCallBack : MonoBehaviour {

     private void OnClick()
    {
        ConstentRes.CHEAT_LEVEL = true;

        Debug.Log("Cheat_Enable");
        UIManager.getInstance().ShowTitle(false);
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN);
    }
}
