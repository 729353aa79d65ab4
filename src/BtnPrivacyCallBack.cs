/*
 * On click, opens the privacy policy page in the in-app web view.
 */
using UnityEngine;

public class BtnPrivacyCallBack : MonoBehaviour {

    private void OnClick() {
        string url = "https://static.example/webview/redirect.html?platform=android&pages=privacy";
        UIManager.getInstance().ShowWebview(url);
    }

}
