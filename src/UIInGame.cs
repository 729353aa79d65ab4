using UnityEngine;
/// <summary>
/// Ui in game.
/// </summary>
public class UIInGame : MonoBehaviour {

    [SerializeField]
    private GameObject myBtn_Skip;
    [SerializeField]
    private GameObject myBtn_Option;

    /// <summary>
    /// Sets the UI ON.
    /// </summary>
    /// <param name="isON">If set to <c>true</c> is ON.</param>
    public void SetUION( bool isON )
    {
        myBtn_Option.SetActive(isON);
    }
    public void ShowSkipButton(bool flag)
    {
        myBtn_Skip.SetActive(flag);
    }
}
