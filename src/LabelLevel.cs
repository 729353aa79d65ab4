/*
 * Shows the game's highest level reached in a UILabel on the same object, refreshing the text
 * every frame.
 */
using UnityEngine;

public class LabelLevel : MonoBehaviour {
    [SerializeField]
    UILabel myLblClass;

    private void Start() {
        // Replaces any label assigned in the inspector with the one on this object.
        myLblClass = GetComponent<UILabel>();
    }

    private void Update() {
        int gameTimer = (int)Game.getInstance().myGameTimer;

        if (Chararacter.getInstance().getMyLevel() != 0 && !Game.getInstance().myIsGameOver) {
            GameObject targetBlock = StageManager.getInstance().getLevelBlock(Chararacter.getInstance().getMyLevel(), Chararacter.getInstance().getMyDir());
            if (targetBlock != null) {
                Block myTargetBlockClass = targetBlock.GetComponent<Block>();
            }
            
        }
        // Concatenating with string.Empty turns the number into text, so a highest level of 7
        // shows as "7".
        myLblClass.text = string.Empty + Game.getInstance().myHighestLevel;
    }
    
}
