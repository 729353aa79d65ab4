/*
 * On click, opens the credits page in the in-app web view through UIManager.
 */
using UnityEngine;

public class BtnCreditCallBack : MonoBehaviour {

    private void OnClick()
    {
        string url = "https://static.example/webview/redirect.html?platform=android&pages=credit";

        UIManager.getInstance().ShowWebview(url);
    }

}
