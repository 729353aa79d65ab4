/*
 * Singleton manager that logs when it wakes and when Play is called.
 */
using UnityEngine;

public class AudioManager : GenericSingletonClass<AudioManager>
{
	public override void Awake()
	{
		base.Awake();

		Debug.Log("AudioManager Awake");
	}

	public void Play()
	{
		Debug.Log("AudioManager Play");
	}
}
