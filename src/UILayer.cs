/*
 * Base class for panel layers. Start caches the UIPanel and then calls the Init hook. Show, Hide
 * and isShowing work by toggling that panel, so they need Start to have run first. Subclasses
 * override Init, Show, Hide and Process.
 */
using UnityEngine;


public class UILayer : MonoBehaviour {

    protected UIPanel myPanelClass;
    

    void Start () {
        myPanelClass = this.GetComponent<UIPanel>();
        Init();
        
    }

    protected virtual void Init()
    {
        
    }

    public virtual void Show()
    {
        myPanelClass.enabled = true;
    }

    public virtual void Hide() {
        myPanelClass.enabled = false;
    }

    public bool isShowing()
    {
        return myPanelClass.enabled;
    }

    public virtual void Process( float dt)
    { }
}
