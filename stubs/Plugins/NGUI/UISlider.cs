// Stand-in for NGUI's UISlider (value 0..1, onChange) and EventDelegate.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();
	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute() { mCallback?.Invoke(); }

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del?.Execute();
	}
}

public class UISlider : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	/// <summary>Setting a different value runs onChange.</summary>
	public float value {
		get => mValue;
		set { float v = Mathf.Clamp01(value); if (v == mValue) return; mValue = v; EventDelegate.Execute(onChange); }
	}

	/// <summary>NGUI redraws the thumb and bar here; nothing is drawn by the stand-in.</summary>
	public void ForceUpdate() { }
}
