/*
 * Upgrade row button. Init caches the collider and button and sets the name, UpdateContent writes
 * the level and cost text, and SetTouchEnable toggles clicking and recolors the labels.
 */
using UnityEngine;

public class UILevelButton : MonoBehaviour {
    [SerializeField]
    private UILabel myLbl_level;
    [SerializeField]
    private UILabel myLbl_Desc;
    [SerializeField]
    private UILabel myLbl_Cost;
    [SerializeField]
    private UILabel myLbl_Name;
    private Collider myCollider;

    private UIButton myButtonClass;

	/// <summary>
	/// Must run before SetTouchEnable, which uses the collider and button cached here.
	/// </summary>
	public void Init( string name)
    {
        myCollider = this.GetComponent<Collider>();
        myButtonClass = this.GetComponent<UIButton>();
        myLbl_Name.text = name;
    }

    public void UpdateContent( string lv, string desc, string cost)
    {
        myLbl_level.text = lv;
        myLbl_Cost.text = cost;
    }

    /// <summary>
    /// Sets the touch enable.
    /// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void SetTouchEnable(bool show)
    { 
        // The button script and its collider are switched together so that both the visual state
        // and the input are toggled.
        myButtonClass.enabled = show;
        myCollider.enabled = show;
        if (show) {
            // Enabled rows get cream text with a dark red outline on the description; the colors
            // are written as 0 to 255 values divided by 255.
            myLbl_Cost.color = new Color(255.0f / 255.0f, 241.0f / 255.0f, 206.0f / 255.0f);
            myLbl_Desc.color = new Color(255.0f / 255.0f, 241.0f / 255.0f, 206.0f / 255.0f);
            myLbl_Desc.effectColor = new Color(197.0f / 255.0f, 42.0f / 255.0f, 20.0f / 255.0f);
            myButtonClass.defaultColor = Color.white;
        } else {
            // Disabled rows show the cost in red and grey out the description and the button tint.
            myLbl_Cost.color = Color.red;
            myLbl_Desc.color = Color.gray;
            myLbl_Desc.effectColor = new Color(0.1f, 0.1f, 0.1f);
            myButtonClass.defaultColor = Color.gray;

        }
    }
}
