// Stand-in for NGUI's UIPanel and UIRoot.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour {
	static readonly List<UIRoot> mList = new List<UIRoot>();

	/// <summary>The enabled roots; entries destroyed without OnDisable (a world reset) are dropped.</summary>
	public static List<UIRoot> list { get { mList.RemoveAll(r => r == null); return mList; } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { mList.Remove(this); }

	public static void Broadcast(string funcName) {
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
