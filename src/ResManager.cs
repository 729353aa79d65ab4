/*
 * Caches prefabs loaded from Resources, keyed by path. Init must run before getInstance returns
 * anything, and getRef loads a path on its first request, then serves the cached object.
 */
using System.Collections.Generic;
using UnityEngine;

public  class ResManager
{
	static public ResManager _instance = null;

	private Dictionary<string,GameObject>  myLst_Ref = new Dictionary<string, GameObject>();
	
	public ResManager ()
	{
	}

	static public	ResManager getInstance()
	{
		return _instance;
	}
	
	public void Init()
	{
		_instance = this;
	}	

	public void LoadRes(string path)
	{
		if (myLst_Ref.ContainsKey(path))
		{
			return;
		}
		
		GameObject res = Resources.Load(path) as GameObject;
		// A failed load stores null, so later lookups for that path return null without loading
		// again.
		myLst_Ref.Add(path,res);
		
		
	}
	

	public  GameObject getRef(string path)
	{
		if (!myLst_Ref.ContainsKey(path))
		{
			LoadRes(path);
		}
		
		if (myLst_Ref.ContainsKey(path))
		{
			return myLst_Ref[path];
		}
		else
		{
			return null;
		}
	}

}
