using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and sound effects from clips under Resources/Sound, one source for each.
/// </summary>
public class InGameSoundManager : GenericSingletonClass<InGameSoundManager> {
	AudioSource myBGMSource;
	AudioSource mySFXSource;
	Dictionary<string, AudioClip> myClips = new Dictionary<string, AudioClip>();

	public float BGMVolume { get; private set; } = 1f;
	public float SFXVolume { get; private set; } = 1f;

	/// <summary>
	/// Creates the two sources once; later calls do nothing.
	/// </summary>
	public void Init()
	{
		if(myBGMSource != null)
		{ return; }
		myBGMSource = gameObject.AddComponent<AudioSource>();
		mySFXSource = gameObject.AddComponent<AudioSource>();
		myBGMSource.volume = BGMVolume;
		mySFXSource.volume = SFXVolume;
	}

	public void PreLoad(string name)
	{
		GetClip(name);
	}

	AudioClip GetClip(string name)
	{
		AudioClip clip;
		if(!myClips.TryGetValue(name, out clip))
		{
			clip = Resources.Load<AudioClip>("Sound/" + name);
			myClips[name] = clip;
		}
		return clip;
	}

	public void PlayBGM(string name, bool loop = false)
	{
		myBGMSource.clip = GetClip(name);
		myBGMSource.loop = loop;
		myBGMSource.volume = BGMVolume;
		myBGMSource.Play();
	}

	public void StopBGM()
	{
		myBGMSource.Stop();
	}

	/// <summary>
	/// One-shot effects overlap; a looping effect replaces the one looping before.
	/// </summary>
	public void PlaySfx(string name, bool loop = false)
	{
		mySFXSource.volume = SFXVolume;
		if(loop)
		{
			mySFXSource.clip = GetClip(name);
			mySFXSource.loop = true;
			mySFXSource.Play();
		} else {
			mySFXSource.PlayOneShot(GetClip(name));
		}
	}

	public void BGMChangeVolume(float volume)
	{
		BGMVolume = Mathf.Clamp01(volume);
		myBGMSource.volume = BGMVolume;
	}

	public void SFXChangeVolume(float volume)
	{
		SFXVolume = Mathf.Clamp01(volume);
		mySFXSource.volume = SFXVolume;
	}
}
