using UnityEngine;

/// <summary>
/// In-game web page view. It counts as an open popup for as long as it exists.
/// </summary>
public class InGameWebView : MonoBehaviour {
	public string Url;

	void Start()
	{
		Application.OpenURL(Url);
	}

	public void DestroyView()
	{
		Destroy(gameObject);
	}
}
