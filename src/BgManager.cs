/*
 * Stacks tall sky panels once the level passes 380, and after level 50 spawns a decorative prop at
 * the bottom of the camera view. Init must run first because it sets the singleton and preloads
 * every prefab path used later.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgManager  {
	private List<GameObject> myLst_Bg = new List<GameObject>();
	float myBG_PropsTimer;
	float myMaxHeight;

	private int tempNum = 1;
	public static BgManager _instance = null;
	public static BgManager getInstance()
	{
		return _instance;
	}
	public void Init()
	{
		_instance = this;
		for (int i = 0; i < 11; i++) {
			ResManager.getInstance ().LoadRes ("Prefab/Bg/Sky_" + i);
		}
		for (int i = 1; i <= 11; i++) {
			ResManager.getInstance().LoadRes ("Prefab/Tower/Props/Bg_Props_"+i);		
		}
		myBG_PropsTimer = Random.Range (1, 3);
	}
	public void GenBG(string path)
	{
		if (path != null) {
			GameObject obj = MonoBehaviour.Instantiate (ResManager.getInstance ().getRef (path)) as GameObject;
			obj.transform.parent = Game.getInstance ().getBGLayer ().transform;
			obj.transform.localScale = new Vector3(1,1,1);
			// Panels are 1920 units apart, so the second panel (count 1) sits at STAR_START_HEIGHT
			// + 1920.
			obj.transform.localPosition = new Vector3(0, ConstentRes.STAR_START_HEIGHT + myLst_Bg.Count*1920,-22);
			myMaxHeight = obj.transform.localPosition.y;
			myLst_Bg.Add (obj);
		}
	}
	public void Process(float dt)
	{
		int level = Chararacter.getInstance ().getMyLevel ();
		if (level > 380) {
			// A new panel is added once the block below the current level rises past 960 under the
			// top panel; otherwise path stays null and GenBG does nothing.
			string path = null;
			if (myLst_Bg.Count <=0) {
				path = "Prefab/Bg/Sky_0";
			} else if (StageManager.getInstance().getLevelBlock(level,-1).transform.localPosition.y > myMaxHeight - 960)
			 {
				// The integer range excludes 11, giving Sky_1 to Sky_10.
				int i = Random.Range (1, 11);
				path = "Prefab/Bg/Sky_"+i;
			}
			GenBG (path);
		}
		if (level > 50 && myBG_PropsTimer > 0) {
			myBG_PropsTimer -= dt;
			if (myBG_PropsTimer <= 0) {
				//继续生成
				int i = Random.Range(1, 12);
				string path ="Prefab/Tower/Props/Bg_Props_"+i;
				GameObject obj = MonoBehaviour.Instantiate(ResManager.getInstance().getRef(path)) as GameObject;
				obj.transform.parent = CamControl.getInstance().transform;
				int j = Random.Range(0,2);
				float a = 1;
				if(j == 0)
				{
					a = -1;
				}
				// This is the screen height in reference units, so y = -h/2 under the camera is
				// the bottom edge.
				float h = Screen.height*Util.myReferenceWidth/Screen.width;

				obj.transform.localScale = new Vector3(a,1,1);
				obj.transform.localPosition = new Vector3(0,-h/2.0f,500);
				// Reloading the timer to 15-29 seconds keeps props recurring.
				myBG_PropsTimer = Random.Range(15,30);
			}
		}
	}
	public void Reset()
	{
		for(int i = myLst_Bg.Count -1; i>= 0;i--)
		{
			MonoBehaviour.DestroyObject(myLst_Bg[i]);
		}
		myLst_Bg.Clear ();
		myMaxHeight = 0;
	}
}
