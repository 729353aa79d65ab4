using UnityEngine;

/// <summary>
/// Drop warning marker; CamControl sets it every frame, so the object is switched only on a change.
/// </summary>
public class WarningScreen : MonoBehaviour {

	public void setShow(bool show)
	{
		if(gameObject.activeSelf != show)
		{
			gameObject.SetActive(show);
		}
	}
}
