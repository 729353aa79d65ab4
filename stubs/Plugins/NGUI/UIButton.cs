// Stand-in for NGUI's UIButton: the normal sprite and default colour are shown on the tween target at once
// (the stand-in button always sits in its normal state).
using UnityEngine;

public class UIButton : MonoBehaviour {
	public GameObject tweenTarget;
	[SerializeField] string mNormalSprite;
	[SerializeField] Color mDefaultColor = Color.white;

	void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }

	GameObject Target => tweenTarget != null ? tweenTarget : gameObject;

	public string normalSprite {
		get => mNormalSprite;
		set { mNormalSprite = value; UISprite sprite = Target.GetComponent<UISprite>(); if (sprite != null) sprite.spriteName = value; }
	}

	public Color defaultColor {
		get => mDefaultColor;
		set { mDefaultColor = value; UIWidget widget = Target.GetComponent<UIWidget>(); if (widget != null) widget.color = value; }
	}
}
