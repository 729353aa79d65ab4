/*
 * Builds the backdrop tower as a stack of segments 400 units apart, five per GenTower call.
 * myCurrentMaxLevel tracks the next slot and myCurrentHeight the last height. Init loads the
 * prefabs and builds the first batch. Process and the character's landing call GenTower as the
 * camera or climber nears the top, and Reset rebuilds the stack around a restart level.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerManager{
	public static TowerManager _instance=null;
	private List<GameObject> myLst_Tower;
	private List<GameObject> myLst_SampleTower;
	private int myCurrentMaxLevel;
	private float myCurrentHeight;
	private GameObject myObj_Base;
	private int myNextPropsIndex;
	
	public static TowerManager getInstance(){
		return _instance;
	}
	
	public void Init(){
		_instance=this;
		myLst_SampleTower=new List<GameObject>();
		myLst_Tower=new List<GameObject>();
		myNextPropsIndex=Random.Range(2,5);
		LoadRes();
		GenTower(1);
	}
	
	private void LoadRes(){
		
		myObj_Base=Resources.Load("Prefab/Tower/Tower_Base") as GameObject;
		
		// Samples are stored type by type, so type 1 fills indices 0-4 and type 2 fills indices
		// 5-9.
		for(int j=1;j<3;j++){
			for(int i=1;i<6;i++){
				string url="Prefab/Tower/Tower_"+(j)+"_"+i;
				GameObject obj=Resources.Load(url) as GameObject;
				myLst_SampleTower.Add(obj);
			}
		}
		
		for(int j=1;j<3;j++){
			for(int i=1;i<17;i++){
				ResManager.getInstance().LoadRes("Prefab/Tower/Props/S"+j+"_"+i);
			}
		}
	}
	
	public void GenTower(int towerType){
		
		for(int i=0;i<5;i++){
			
			int randomType=Random.Range(0,5);
		
			GameObject newTower=null;
			if(myLst_Tower.Count==0){
				newTower=GameObject.Instantiate(myObj_Base) as GameObject;
				
				newTower.transform.parent=Game.getInstance().getRootObject().transform;
				newTower.transform.localScale=new Vector3(1,1,1);
			}else{
				
				int randomTowerType=0;
				if(towerType<3)
				{
				 	// Types 1 and 2 pick within their own five samples, and type 3 or higher picks
				 	// any of the ten. An empty list always gets the base prefab instead.
				 	randomTowerType=(towerType-1)*5+randomType;
				}
				else{
					randomTowerType=Random.Range(0, 10);
				}
			
				newTower=GameObject.Instantiate(myLst_SampleTower[randomTowerType]) as GameObject;
				newTower.transform.parent=Game.getInstance().getRootObject().transform;
				
				int randomSize=Random.Range(100,121);
				float scale=randomSize/100.0f;
				newTower.transform.localScale=new Vector3(scale,scale,1);
				
				float randomPercent=(randomSize-100.0f)/20.0f;
				// Larger segments tilt less: size 110 gives a percent of 0.5, a maxAngle of 50 and
				// an angle from -25 to 25.
				int maxAngle=(int)(60-randomPercent*20);
				int randomAngle=Random.Range(0,maxAngle+1)-maxAngle/2;
				newTower.transform.localEulerAngles=new Vector3(0,0,randomAngle);
			}
			
			int randomReverse=Random.Range(0,100);
			// Values 51 to 99 flip the segment, which is slightly under half of the rolls.
			if(randomReverse>50){
			
				SpriteRenderer sr=newTower.GetComponent<SpriteRenderer>();
				if(sr!=null)
					sr.flipX=true;
			}
			myCurrentHeight=ConstentRes.BASE_TOWER_HEIGHT+400*myCurrentMaxLevel;
			newTower.transform.localPosition=new Vector3(Util.myReferenceWidth/2,myCurrentHeight,-2+0.001f*myCurrentMaxLevel);
		
			// A prop is added when the segment count reaches myNextPropsIndex, which then moves 8
			// to 11 segments further on.
			if(myLst_Tower.Count>=myNextPropsIndex){
				
				int randomVal=Random.Range(1,5);
				randomType=towerType;
				if(towerType>=3){
					randomType=Random.Range(1, 3);
				}
				
				GameObject prop=GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Tower/Props/S"+randomType+"a_"+randomVal));
				prop.transform.parent=newTower.transform;
				prop.transform.localPosition=new Vector3(0,0,-3);
				prop.transform.localScale=new Vector3(1,1,1);
				
				myNextPropsIndex+=Random.Range(8,12);
			}
		
			myLst_Tower.Add(newTower);
			myCurrentMaxLevel++;
		}
	}
	
	public float getCurrentHeight(){
		return myCurrentHeight;
	}
	
	public void SetCurrentMaxLevel(int level){
		myCurrentMaxLevel=level;
		myCurrentHeight=ConstentRes.BASE_TOWER_HEIGHT+400*myCurrentMaxLevel;
	}
	
	public void Reset(int level){
		for(int i=myLst_Tower.Count-1;i>=0;i--){
			GameObject.DestroyObject(myLst_Tower[i]);
		}
	
		myNextPropsIndex=Random.Range(2,5);
		GameObject refBlock=StageManager.getInstance().getLevelBlock(level+1,-1);

		// Slot of the restart block, rounded up: a block 1000 above BASE_TOWER_HEIGHT gives slot
		// 3.
		int currentLevel=(int)Mathf.Ceil((refBlock.transform.localPosition.y-ConstentRes.BASE_TOWER_HEIGHT)/400);
		myLst_Tower.Clear();
		
		if(level>=10.0f){
		
			// From level 10 on, the rebuild starts five slots below that block and adds two
			// batches; because the list is empty, the first segment is the base.
			SetCurrentMaxLevel(currentLevel-5);
			
			for(int k=0;k<2;k++){
				int towerNo=level/200+1;

				towerNo=Mathf.Min(towerNo,3);

				GenTower(towerNo);
			}
		}
		else{
			
			int towerNo=level/200+1;
	
			
			towerNo=Mathf.Min(towerNo,3);
		
			SetCurrentMaxLevel(0);

			GenTower(towerNo);
		}
	}
	
	public void Process(float dt)
	{
		int currentY=(int)((CamControl.getInstance().gameObject.transform.localPosition.y)/480);
		// Tower type from camera height: the camera y is divided by 480, integer-divided by 200,
		// raised by 1 and capped at 3.
		int currentTower=(int)Mathf.Floor(currentY/200)+1;

		currentTower=Mathf.Min(currentTower,3);

		if(CamControl.getInstance().gameObject.transform.localPosition.y>myCurrentHeight-960f)
		{
			GenTower(currentTower);
		}
		
	}
}
