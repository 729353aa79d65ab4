using UnityEngine;

/// <summary>
/// Toggles the game's Jalrito mode and writes the new state on the button label.
/// </summary>
public class BtnJalritoCallBack : MonoBehaviour {

    [SerializeField]
    private UILabel myLbl_Jalrito;

    private  void OnClick()
    {

        if( Game.getInstance().myIsJalritoMode )
        {
            Game.getInstance().myIsJalritoMode = false;
            myLbl_Jalrito.text = "Jalrito's\nMode:\nOFF";
        }
        else
        {
            Game.getInstance().myIsJalritoMode = true;
            myLbl_Jalrito.text = "Jalrito's\nMode:\nON";
        }

        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);

        
    }
    
    
}
