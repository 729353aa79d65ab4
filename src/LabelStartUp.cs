/*
 * Drives the pre-game countdown label each frame from Game.myGameStartCount. Above 0.3 it shows
 * the count rounded down plus one, with a tick sound each time the number changes. At or below 0.3
 * it shows "Go !" and plays the go sound.
 */
using UnityEngine;

public class LabelStartUp : MonoBehaviour {

    private UILabel mylbl;
    /// <summary>
    /// Last number displayed; comparing against it makes the tick sound play once per new number
    /// rather than every frame.
    /// </summary>
    private int preInt;
    /// <summary>
    /// Whether the go sound has already played in the current "Go !" phase; it is cleared again
    /// while counting.
    /// </summary>
    private bool myIsPlaySound ;

	void Start () {
        mylbl = GetComponent<UILabel>();
    }
	
	// Update is called once per frame
	void Update () {
        if (  Game.getInstance().myGameStartCount > 0.3f )
        {
            // For example, a count of 2.4 shows 3, 1.1 shows 2 and 0.5 shows 1.
            mylbl.text = (int)(Game.getInstance().myGameStartCount+1) + "";
            if( preInt != (int)(Game.getInstance().myGameStartCount + 1))
            {
                GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_CD);
                preInt = (int)(Game.getInstance().myGameStartCount + 1);

            }
            myIsPlaySound = false;
        }
        else
        {
            mylbl.text = "Go !";
            if (!myIsPlaySound)
            {
                GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_GO);
                myIsPlaySound = true;
            }
            if (preInt != (int)(Game.getInstance().myGameStartCount + 1))
            {
                GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_GO);
                preInt = (int)(Game.getInstance().myGameStartCount + 1);

            }
        }
	}
}
