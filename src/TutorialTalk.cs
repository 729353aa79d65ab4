/*
 * Tutorial speech bubble that shows or hides its own object and swaps the localization key of its
 * text.
 */
using UnityEngine;

public class TutorialTalk : MonoBehaviour {

    [SerializeField]
    private UIEnhanceLocalize myLocal;

	void Start () {
	
	}

    public void Show() {
        this.gameObject.SetActive(true);
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    public void SetLocalKey(string key) {
        myLocal.enabled = false;
        myLocal.key = key;
        myLocal.enabled = true;
    }
}
