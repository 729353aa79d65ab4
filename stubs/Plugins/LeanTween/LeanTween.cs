// Stand-in for the LeanTween tweening library: moveLocal/moveLocalX/moveLocalY/value tweens stepped every frame by
// Time.deltaTime from a hidden "~LeanTween" GameObject, eased, ending exactly on the target before onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeShake }

/// <summary>Only declared as a field by the game.</summary>
public class LTBezierPath { }

/// <summary>
/// Only setEase, setEaseInSine and setOnComplete are offered; LeanTween's own LTDescr also sets
/// delays, loops, update callbacks and more.
/// </summary>
public class LTDescr {
	internal GameObject go;
	internal Func<Action<float>> begin;   // takes the from-value when the tween starts, returns the setter of the eased ratio
	internal Action<float> apply;
	internal float time, passed;
	internal bool paused;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setEaseInSine() { return setEase(LeanTweenType.easeInSine); }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	/// <summary>The eased ratio at t (0..1); at the end every ease gives exactly 1, except easeShake, which swings back to the start.</summary>
	internal float Eased(float t) {
		if (t >= 1f) return ease == LeanTweenType.easeShake ? 0f : 1f;
		switch (ease) {
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case LeanTweenType.easeShake: return Mathf.Sin(2f * Mathf.PI * t);
			default: return t;
		}
	}
}

/// <summary>
/// LeanTween itself also scales, rotates, fades, delays and cancels tweens; none of that exists in
/// this stub.
/// </summary>
public static class LeanTween {
	internal class Runner : MonoBehaviour {
		internal readonly List<LTDescr> tweens = new List<LTDescr>();

		void Update() {
			foreach (LTDescr d in tweens.ToArray()) {
				if (d.go == null) { tweens.Remove(d); continue; }
				if (d.paused) continue;
				if (d.apply == null) d.apply = d.begin();
				d.passed += Time.deltaTime;
				float t = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
				d.apply(d.Eased(t));
				if (t >= 1f) { tweens.Remove(d); d.onComplete?.Invoke(); }
			}
		}
	}

	static Runner runner;

	static Runner Tweens {
		get {
			if (runner == null) {
				GameObject go = new GameObject("~LeanTween");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			return runner;
		}
	}

	static float Lerp(float a, float b, float r) { return r == 1f ? b : r == 0f ? a : a + (b - a) * r; }

	static LTDescr Add(GameObject go, float time, Func<Action<float>> begin) {
		LTDescr d = new LTDescr { go = go, time = time, begin = begin };
		Tweens.tweens.Add(d);
		return d;
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => {
			Vector3 from = t.localPosition;
			return r => t.localPosition = new Vector3(Lerp(from.x, to.x, r), Lerp(from.y, to.y, r), Lerp(from.z, to.z, r));
		});
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => {
			float from = t.localPosition.x;
			return r => { Vector3 p = t.localPosition; p.x = Lerp(from, to, r); t.localPosition = p; };
		});
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => {
			float from = t.localPosition.y;
			return r => { Vector3 p = t.localPosition; p.y = Lerp(from, to, r); t.localPosition = p; };
		});
	}

	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) {
		return Add(go, time, () => r => callOnUpdate(Lerp(from, to, r)));
	}

	/// <summary>Freezes every running tween (tweens added later run).</summary>
	public static void pauseAll() { if (runner != null) foreach (LTDescr d in runner.tweens) d.paused = true; }

	public static void resumeAll() { if (runner != null) foreach (LTDescr d in runner.tweens) d.paused = false; }
}
