/*
 * Moves the orthographic game camera. On the title screen it drifts upward; in play it scrolls up
 * toward the target that setMovement sets, and after ZoomIn it eases its size back down. Start
 * must run before Process, since Start fills the singleton, the camera, the minimum size and the
 * init flag. Each Process also shows or hides the two edge warnings from DropObstacleManager and
 * refreshes mySpeed from the character's level.
 */
using UnityEngine;

public class CamControl : MonoBehaviour {
	
	public Vector3 myOrgPos;
	public Vector3 myTargetPos;
	public static CamControl _instance;
	private bool myIsInitFlag=false;
	public bool myIsSetMove=false;
	public bool myIsAbleAuto=false;
	
	[SerializeField]
	private GameObject myWarningR;
	[SerializeField]
	private GameObject myWarningL;
	private WarningScreen myWarningRenderR;
	private WarningScreen myWarningRenderL;
	
	public float mySpeed=1;
	
	public static CamControl getInstance(){
		return _instance;
	}
	
	void Start () {
	
		myOrgPos = myTargetPos=new Vector3(Screen.width/2.0f,Screen.height/2.0f,-500);
		
		//刘海屏设备的warning 距离需要修改
		
		//---------------------------------
		float viewRatio=Screen.width/(float)Screen.height;
		// Height of the view in reference units. With a reference width of 1080 on a 1080x2160
		// screen, the ratio is 0.5 and the height 2160, so the warnings sit at y 869, which is 211
		// below the top edge.
		float newHegiht=Util.myReferenceWidth/viewRatio;
		myWarningR.transform.localPosition=new Vector3(myWarningR.transform.localPosition.x,newHegiht/2-211,myWarningR.transform.localPosition.z);
		myWarningL.transform.localPosition=new Vector3(myWarningL.transform.localPosition.x,newHegiht/2-211,myWarningL.transform.localPosition.z);
		
		//---------------------------------
		
		
		myWarningRenderR=myWarningR.GetComponent<WarningScreen>();
		myWarningRenderL=myWarningL.GetComponent<WarningScreen>();
		
		_instance=this;
		myIsInitFlag=true;
		myMinSize=Screen.height/2.0f;
		myCam=GetComponent<Camera>();
	}
	
	public void setMovement(Vector3 pos){
		myProcessVal=0;
		myOrgPos=transform.localPosition;
		myTargetPos=pos;
		myIsSetMove=true;
	}
	
	public void setEnableAuto(){
		myIsAbleAuto=true;
	}
	
	private float myMinSize;
	private Camera myCam;
	
	public void Process(float dt)
	{
		if(!myIsInitFlag)
			return;
		
		if(Game.getInstance().myGameStatus==ConstentRes.UI_STATUS_TITLE){
			transform.localPosition=transform.localPosition+new Vector3(0,dt*150,0);
			return;
		}
		
		// Scrolling only goes upward, at a fixed speed, and stops once y reaches the target.
		// myProcessVal counts seconds, so the move flag also clears after one second.
		if(transform.localPosition.y<myTargetPos.y){
			myProcessVal+=dt*1f;
			
			Vector3 pos=transform.localPosition+new Vector3(0,dt*ConstentRes.CAM_SCROLL_SPEED,0);
			
			transform.localPosition=pos;
			
			if(myProcessVal>=1)
				myIsSetMove=false;
		}else{
			myIsSetMove=false;
		}
		
		int current = Chararacter.getInstance().getMyLevel()/ConstentRes.NUM_REDUCE;
		// Each NUM_REDUCE levels lowers the speed by 0.3: steps 0, 1 and 2 give 1.1, 0.8 and 0.5,
		// and step 3's 0.2 is clamped to 0.5.
		float newAccSpeed = 1.1f - 0.3f* current;
		if(newAccSpeed < 0.5f) newAccSpeed = 0.5f;
		mySpeed = newAccSpeed;
		
		myWarningRenderL.setShow(DropObstacleManager.getInstance().haveLeftDrop());
		myWarningRenderR.setShow(DropObstacleManager.getInstance().haveRightDrop());
		
		 //放大
		 if (myCam.orthographicSize > myMinSize)
		 {
		 	// Shrinks the view by 500 per second down to myMinSize, which is half the screen
		 	// height; going from ZoomIn's 1024 down to 960 takes 0.128 s.
		 	myCam.orthographicSize -= dt*500;
		 	if (myCam.orthographicSize < myMinSize)
		 		myCam.orthographicSize = myMinSize;
		 }
	}
	
	public void Reset(int level){
		
		if(level==0){
			
			float height=Screen.height /(Screen.width / Util.myReferenceWidth);	
			transform.localPosition=myTargetPos=myOrgPos=new Vector3(540,height/2,-500);
			
		
		}else{
		
			// Levels above 0 anchor the camera 460 above the left block of the next level.
			GameObject refBlock=StageManager.getInstance().getLevelBlock(level+1,-1);
			transform.localPosition=myTargetPos=myOrgPos=new Vector3(540,460+refBlock.transform.localPosition.y,-500);
			
		}
			
		
		
		mySpeed=1;
	}
	
	private float myProcessVal;

	public void ZoomIn()
	{
		myCam.orthographicSize = 1024;
	}
}
