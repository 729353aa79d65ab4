// Stand-in for NGUI's UIWidget, UILabel, UISprite and UIInput (only what the game and scenes use; nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h) { width = w; height = h; }

	/// <summary>NGUI sizes the widget to its art here; the stand-in has no art, so it keeps its size.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
	public string text = "";
	public Color effectColor = Color.black;
	public Font trueTypeFont = new Font("Arial");
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	public string defaultText;
}
