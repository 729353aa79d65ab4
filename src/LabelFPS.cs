/*
 * Shows a frames-per-second count on the required UILabel: Start caches the label and starts a
 * coroutine that, every frequency seconds, divides the frames rendered by the real time elapsed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
public class LabelFPS : MonoBehaviour {

	UILabel mylblClass;

	public float updateInterval   = 0.5f;

	private float frequency = 1.0f;
	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		mylblClass = this.gameObject.GetComponent<UILabel>();
		StartCoroutine(FPS ());
	}
	
	IEnumerator FPS ()
	{
		for (;;)
		{
			// Capture frame-per-second
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(frequency);
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			// For example, 59 frames in 1.02 s of real time is 57.8, shown as 58.
			mylblClass.text = string.Format("FPS: {0}", Mathf.RoundToInt(frameCount / timeSpan));
		}
	}

	void Update()
	{
	}
}
