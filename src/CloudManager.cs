using UnityEngine;

/// <summary>
/// Spawns drifting clouds while Process is called. Every second GenCloud adds a random batch behind
/// the scene and a smaller one in front, placed above the camera. Each cloud tweens left and is
/// destroyed when its tween ends. Init must run first, since it loads the prefabs and sets the
/// singleton.
/// </summary>
public class CloudManager  {
	
	public static CloudManager _instance=null;
	private GameObject myObj_Cloud_Front;
	private System.Collections.Generic.List<GameObject> myLst_Cloud=new System.Collections.Generic.List<GameObject>();
	private float myGenTimer;
	
	public static CloudManager getinstance(){
		return _instance;
	}
	
	public void Init(){
		for(int i=1;i<4;i++){
			string url="Prefab/Bg/Cloud_"+i;
			GameObject obj=Resources.Load(url) as GameObject;
			myLst_Cloud.Add(obj);
		}
		myObj_Cloud_Front=Resources.Load("Prefab/CloudFront") as GameObject;
		_instance=this;

	}
	
	public void Process(float dt){
		// The timer starts at 0, so the first Process spawns a batch at once.
		myGenTimer-=dt;
		
		if(myGenTimer<=0){
			GenCloud();
			myGenTimer=1;
		}
	}
	
	public void GenCloud(){
		
		//-------------------------Cloud
		//every time to calculated how many cloud would gen
		int numCloud=Random.Range(3,7);
		for(int i=0;i<numCloud;i++){
			
			int index=Random.Range(0,myLst_Cloud.Count);
		
			GameObject cloud = GameObject.Instantiate(myLst_Cloud[index]);
			cloud.transform.parent=Game.getInstance().getBGLayer().transform;
			
			//-------------change scale
			int randomSize=Random.Range(100,121);
			float scale=randomSize/100.0f;
			cloud.transform.localScale=new Vector3(scale,scale,1);
			
			SpriteRenderer sr=cloud.GetComponent<SpriteRenderer>();
			int randomColor=Random.Range(0,10);
			// Random shade: 0 keeps full brightness, and 9 gives 1 - 0.18 = 0.82.
			float colorScale=1-(randomColor/10.0f)*0.2f;
			sr.color=new 
				Color(colorScale,colorScale,colorScale,sr.color.a);
			
			float yPos=CamControl.getInstance().gameObject.transform.localPosition.y+Random.Range(960f,4800f);
			
			// The cloud's x lands between 20 and 1619, 960 to 4800 units above the camera, and its
			// drift to -1620 takes 20 to 24 seconds.
			int offsetX=Random.Range(0,1600)-800;
			
			cloud.transform.localPosition=new Vector3(820+offsetX,yPos,-30);
			
			int delayTime=Random.Range(20,25);
			
			LeanTween.moveLocalX(cloud,-540-1080,delayTime)
				.setOnComplete(()=>{
				DestoryCloud(cloud);
			});

		}
		
		//-------------------------Cloud Front
		//every time to calculated how many cloud would gen
		int numCloudFront=Random.Range(2,4);
		for(int i=0;i<numCloudFront;i++){
		
			GameObject cloud=GameObject.Instantiate(myObj_Cloud_Front);
			cloud.transform.parent=Game.getInstance().getFrontLayer().transform;
			
			//-------------change scale
			cloud.transform.localScale=new Vector3(4.5f,2.1f,1);
			
			// Front clouds sit 960 to 2879 above the camera with x from 400 to 1279, and drift to
			// -380 over 15 to 17 seconds.
			float yPos=CamControl.getInstance().gameObject.transform.localPosition.y+Random.Range(1920,3840)-960f;
			int randomXPos=Random.Range(200,1080);
			cloud.transform.localPosition=new Vector3(200+randomXPos,yPos,1);

			int delayTime=Random.Range(15,18);
			LeanTween.moveLocalX(cloud,-200-180,delayTime)
				.setOnComplete(()=>{
				DestoryCloud(cloud);
			});
		}
		
	}
	
	private void DestoryCloud(GameObject obj){
		
		GameObject.Destroy(obj);
	}
}
