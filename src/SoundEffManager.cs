/*
 * Indexes the clips of every AudioSource on this object by clip name, and exposes the most
 * recently awakened instance through getInstance for name lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEffManager : MonoBehaviour {
	
	static private SoundEffManager _instance = null;
	static public	SoundEffManager getInstance()
	{
		return _instance;
	}

	public Dictionary<string,AudioClip>  myLst_Sounds = new	 Dictionary<string, AudioClip>(); 

	void Awake()
	{
		_instance = this;

		AudioSource[] list = gameObject.GetComponents<AudioSource>();
		for(int i=0;i<list.Length;i++)
		{
			AudioClip clip = list[i].clip;
			// Assigning through the indexer means that of two clips with the same name, the later
			// one is kept, and no exception is thrown.
			myLst_Sounds[clip.name] = clip;
		}
	}	

	

	public AudioClip getAudioClip(string name)
	{

		if(myLst_Sounds.ContainsKey(name))
		{
			return myLst_Sounds[name];
		}
		else
		{
			Debug.Log("NO "+ name+"FOUND!");
			return null;
		}
	}

	public bool isAudioClipExist(string name)
	{
		return myLst_Sounds.ContainsKey(name);
	}
}
