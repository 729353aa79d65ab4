/*
 * Abandons the tutorial. It turns tutorial mode off, hides the game UI, talk bubble, pointer and
 * game-over screen, clears the background close callback and returns to the title.
 */
using UnityEngine;

public class BtnSkipCallBack : MonoBehaviour {

     private void OnClick()
    {
        Game.getInstance().myIsTutorialMode = false;
        UIManager.getInstance().ShowGameUI(false);
        UIManager.getInstance().ShowTutorialTalk(false);
        UIManager.getInstance().HideGameOver();
        UIManager.getInstance().SetUIBgCloseCallBack(null);
        UIManager.getInstance().ShowTitle(true);
        UIManager.getInstance().ShowTutPointer(false);
    }

}
