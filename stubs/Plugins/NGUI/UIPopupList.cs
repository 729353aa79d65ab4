// Stand-in for NGUI's UIPopupList: a choice among items; a change is sent as OnSelectionChange(value) to its own GameObject.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	[SerializeField] string mSelectedItem;

	public string value { get => mSelectedItem; set => Set(value, true); }

	public void Set(string value, bool notify = true) {
		if (mSelectedItem == value) return;
		mSelectedItem = value;
		if (notify) gameObject.SendMessage("OnSelectionChange", value, SendMessageOptions.DontRequireReceiver);
	}
}
