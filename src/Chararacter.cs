/*
 * Drives the player climber as a singleton whose Process runs the stun timer and the off-screen
 * check. LeftAction and RightAction either attack an obstacle on the next level or start a jump.
 * JumpLeft tweens up one level and hands off to CheckOnFloor, which reads the block status from
 * StageManager and then lands, falls, dies or breaks the obstacle. Landing goes through
 * ClimbActionEnd, which parents the character to its block, moves the camera and asks for more
 * level. Death comes through Die, either as the callback of a kill animation or from Eff_Die after
 * the character drops off screen.
 */
using UnityEngine;

public class Chararacter : MonoBehaviour {

	private static Chararacter _instance=null;
	private Animator myAnimator;
	private SpriteRenderer myRender;
	
	public Vector2 myOrgPos;
	public Vector2 myTargetPos;
	public int myLevel;
	public bool myIsDie;
	/// <summary>
	/// Side the character stands on: -1 is left and 1 is right, as LeftAction and RightAction set
	/// them. myPreDir holds the side chosen for the jump in progress.
	/// </summary>
	private int myDir;
	private int myPreDir;
	private int myOrgDir;
	private LTBezierPath myPath;
	
	private float myStunTimer;
	private float STUN_TIME=0.4f;
	
	private SpriteTrail myTrailClass;
	//----------------------Ref
	private GameObject myObj_RefBullet;
	private GameObject myDieEff;

	public Rigidbody2D myRigidBody { get; set; }
	
	public static Chararacter getInstance(){
		return _instance;
	}
	
	void Start () {
	
		_instance=this;
		myOrgPos=myTargetPos=transform.localPosition;
		myAnimator=GetComponent<Animator>();
		myRender=GetComponent<SpriteRenderer>();
		
		
		myRigidBody=GetComponent<Rigidbody2D>();

		myObj_RefBullet=Resources.Load("Prefab/Bullet") as GameObject;
		
		myTrailClass=GetComponent<SpriteTrail>();
		
		myTrailClass.Init();
	}
	
	public void Reset(int level,int dir){
		myIsDie=false;
		myLevel=level;
		myOrgDir=myDir=dir;
		myOrgPos=myTargetPos=transform.localPosition;
		transform.localScale=new Vector3(1,1,1);
		
		myStunTimer=0;
		myRender.color=Color.white;
		
		myTrailClass.SetEnable(false);
	}
	 
	public void WalkLeft(){
		myRender.flipX=true;
		myAnimator.SetInteger("Action",1);
	}
	
	public void WalkRight(){
		myRender.flipX=false;
		myAnimator.SetInteger("Action",1);
	}
	
	public void Idle(){
		myAnimator.Play("Idle");
		myAnimator.SetInteger("Action",0);
	}
	
	public void JumpLeft(){
		
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_JUMP);
		// Parenting to the root makes the tween move in root space and marks the character as
		// airborne for isAbleToMoving.
		transform.parent=Game.getInstance().getRootObject().transform;
		myLevel++;
		// Height of the new level: level 3 gives 3*240 + 120 - 240 = 600 above BASE_TOWER_HEIGHT.
		float y=myLevel*240+240/2.0f+ConstentRes.BASE_TOWER_HEIGHT-240;
		
		Vector3 pos=new Vector3(Util.myReferenceWidth/2+300*myPreDir,y,transform.localPosition.z);
		
		myOrgDir=myDir;
		// myOrgDir keeps the side being left, and myDir switches to the new side before
		// CheckOnFloor reads the block.
		myDir=myPreDir;
		
		LeanTween.moveLocal(gameObject,pos,0.05f)
				.setEase(LeanTweenType.easeInQuad)
				.setOnComplete(CheckOnFloor);
	}
	
	public Vector2 getCurrentPos(){
		return transform.localPosition;
	}
	
	public int getMyLevel(){
		return myLevel;
	}
	
	public int getMyDir(){
		return myDir;
	}

	public void Process(float dt)
	{
		// Below the bottom edge of the camera view, the character is deactivated, which also stops
		// this check from firing again. It then plays the death effect, which later calls Die.
		if(transform.position.y<CamControl.getInstance().gameObject.transform.position.y-Screen.height/2
			&&gameObject.activeSelf){
			gameObject.SetActive(false);
			Die2();
		}
		
		if(myStunTimer>0){
			
			myStunTimer-=dt;
			if(myStunTimer<=0){
				myRender.color=Color.white;
				Idle();
			}
		}
	}
	
	public bool isAbleToMoving(){
		// Input is accepted only when the character is not stunned and stands on a block rather
		// than under the root. Level 0 is the exception, because there the root is the resting
		// parent.
		return myStunTimer<=0 && (transform.parent != Game.getInstance().getRootObject().transform || myLevel==0);
	}
	
	public void CheckOnFloor(){
		
		if(!gameObject.activeSelf)
			return;
		
		if(Game.getInstance().myIsGameOver)
			return;
		
		// Ground level has no block, so the climber rests at BASE_CHAR_HEIGHT and the walk Action
		// is reset.
		if(myLevel==0){
			myAnimator.Play("Climp");
		
			if(myAnimator.GetInteger("Action")!=0){
				myAnimator.SetInteger("Action",0);
				transform.localPosition=new Vector3(transform.localPosition.x,(myLevel+1)*ConstentRes.BASE_CHAR_HEIGHT,transform.localPosition.z);
			}
		}else{
			int val=StageManager.getInstance().getBlockStatus(myLevel,myDir);
			
			if(val==ConstentRes.STATUS_SAFE){
				StageManager.getInstance().CheckisAbleToStepWithLevel(myLevel,myDir);
				ClimbActionEnd();
			}else if(val==ConstentRes.STATUS_FALL ||myStunTimer>0){
				transform.parent=Game.getInstance().getRootObject().transform;
				// Drops one level and tweens down. The tween's completion calls CheckOnFloor
				// again, so falling repeats level by level until the character reaches a safe
				// block or level 0.
				myLevel--;
				int refLevel=myLevel;
				
				if(refLevel<=0)
					LeanTween.moveLocal(gameObject,new Vector3(Util.myReferenceWidth/2+myDir*320,300,transform.localPosition.z),0.2f).setOnComplete(CheckOnFloor);
				else{
					LeanTween.moveLocal(gameObject,new Vector3(Util.myReferenceWidth/2+myDir*320,refLevel*240+240/2.0f+ConstentRes.BASE_TOWER_HEIGHT-240,transform.localPosition.z) ,0.2f).setOnComplete(CheckOnFloor);
				}
				myAnimator.Play("Falling");
			}else if(val==ConstentRes.STATUS_DIE){
				
				// In the block tutorial, a deadly block pushes the climber back one level and
				// replays the hint instead of killing it.
				if(Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep==ConstentRes.TUT_BLOCK){
				//回退一格
					myLevel--;
					StageManager.getInstance().CheckisAbleToStepWithLevel(myLevel,myDir);
					ClimbActionEnd();
					Game.getInstance().myTutorialStep=ConstentRes.TUT_BLOCK;
					UIManager.getInstance().ShowTutorialWithIndex(2);
				}else{
				

					Obstacle obsClass=StageManager.getInstance().getObsClass(myLevel,myDir);
					// Death waits until the obstacle's kill animation ends, and the character
					// stays hidden in the meantime.
					obsClass.SetAnimationEndCallBack(Die);
					obsClass.setKill(myDir);

					gameObject.SetActive(false);
					if(Game.getInstance().myIsTutorialMode){
						UIManager.getInstance().SetTutorialTalkKey("txt_tut03b");
						UIManager.getInstance().ShowTutorialTalk(true);
					}
				}
			}else if(val==ConstentRes.STATUS_RETURN){
				// A returnable obstacle is destroyed and the character lands in its place.
				Obstacle obsClass=StageManager.getInstance().getObsClass(myLevel,myDir);
				obsClass.DestoryEvent();
				StageManager.getInstance().CheckisAbleToStepWithLevel(myLevel,myDir);
				ClimbActionEnd();
			}
		}		
	}
	
	public void ClimbActionEnd(){
		

		
		if(Game.getInstance().myIsTutorialMode){
		// Tutorial steps advance by the level just reached. Each branch pairs one step with one
		// level, and the else-if chain runs at most one per landing.
		if(Game.getInstance().myTutorialStep==ConstentRes.TUT_POPUP_1_END && myLevel==3){
				    Game.getInstance().myTutorialStep=ConstentRes.TUT_BROKE_PLATFORM;
					float height=Screen.height /(Screen.width / Util.myReferenceWidth);	
					UIManager.getInstance().ShowTutPointer(true,new Vector3(300,-height/2+800,400));
					UIManager.getInstance().SetTutorialTalkKey("txt_tut01a");
				}else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BROKE_PLATFORM && myLevel==4){
					UIManager.getInstance().ShowTutPointer(false);
				}
				else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BROKE_PLATFORM && myLevel==3){
					Game.getInstance().myTutorialStep=ConstentRes.TUT_BROKE_PLATFORM_END;
					UIManager.getInstance().ShowTutorialWithIndex(1);
				}
				else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BROKE_PLATFORM_END && myLevel==6){
					Game.getInstance().myTutorialStep=ConstentRes.TUT_BLOCK;
					UIManager.getInstance().ShowTutorialWithIndex(2);
				}
				else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BLOCK && myLevel==8){
					float height=Screen.height /(Screen.width / Util.myReferenceWidth);	
					UIManager.getInstance().ShowTutPointer(true,new Vector3(-300,-height/2+800,400));
				}
				else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BLOCK && myLevel==9){
				   		UIManager.getInstance().ShowTutPointer(false,Vector3.zero);
				}
				else if(Game.getInstance().myTutorialStep==ConstentRes.TUT_BLOCK && myLevel==10){
						Game.getInstance().myTutorialStep=ConstentRes.TUT_LEVELUP;
						StageManager.getInstance().OffTutorial();
						// The step changes to TUT_LEVELUP first, so the nested landing check does
						// not enter this branch again.
						CheckOnFloor();
						UIManager.getInstance().SetTutorialTalkKey("txt_tut03a");
						UIManager.getInstance().ShowTutorialTalk(true);
				}
		}
		
		myAnimator.Play("Climp");
		myTrailClass.SetEnable(false);
		// World placement used by the camera check below; for levels above 0 it is then replaced
		// by the block-relative position.
		float y=myLevel*240+ConstentRes.CHAR_HEIGHT/2.0f;
		
		transform.localPosition=new Vector3(Util.myReferenceWidth/2+myDir*180,y,transform.localPosition.z);

		// Keeps 240 units of headroom above the climber: a climber at 1000 with the camera at 1100
		// makes the camera target 1240.
		if(transform.localPosition.y+240f>Camera.main.transform.localPosition.y)
		{
			CamControl.getInstance().setMovement(new Vector3(CamControl.getInstance().gameObject.transform.localPosition.x,transform.localPosition.y+240f,-10));
		}
		
		
		Game.getInstance().UpdateLevel(myLevel);
		if(myLevel==0){
			transform.parent=Game.getInstance().getRootObject().transform;
		
		}else{
		
			GameObject newParent=StageManager.getInstance().getLevelBlock(myLevel,myDir);
			transform.parent=newParent.transform;
		    transform.localPosition=new Vector3(-120,ConstentRes.CHAR_HEIGHT/2.0f+10,-5);
		}
		
		// Once the climber is four levels past mySafeLevel, those four levels are restored; with
		// mySafeLevel 5 and level 9, that means levels 5 to 8.
		if(myLevel>=StageManager.getInstance().mySafeLevel+4)
		{
			for(int i=0;i<4;i++){
				//Return toNormal lEvel
			    StageManager.getInstance().ReturnToNormalLevel(StageManager.getInstance().mySafeLevel+i);
			}
		}
		
		// Generates more blocks when eight or fewer levels remain above the climber.
		if(StageManager.getInstance().getNumLevel()-myLevel<=8){
			//gen new Block
			StageManager.getInstance().GenBlock();
		}
		
		// Extends the tower when the landing height comes within half a reference height of the
		// top segment. The tower type is level/LEVEL_CHANGE+1, capped at 3.
		if(y>=TowerManager.getInstance().getCurrentHeight()-Util.myReferenecHieght/2){
		
			int towerNo=myLevel/ConstentRes.LEVEL_CHANGE+1;
			
			towerNo=Mathf.Min(towerNo,3);
			
			TowerManager.getInstance().GenTower(towerNo);
		
		}
		
		// Turning the collider off and on makes current overlaps register as new, so
		// OnTriggerEnter2D can fire for coins at the landing spot.
		Collider2D col=GetComponent<Collider2D>();
		col.enabled=false;
		col.enabled=true;
		CoinManager.getInstance().UpdateCoinList();
		if(myLevel>ConstentRes.LEVEL_3)
		{
			//不是第3关 就不显示云
			Game.getInstance().StartCloud();
		}
	}
	
	//--------------------attack
	public void Die(){
		// Outcomes are checked in order. In the tutorial the game ends. A pending rate prompt
		// returns before logging or reparenting. Otherwise the loss is logged, and a continue is
		// offered only if the player has not continued yet and a video is ready or ads are
		// disabled.
		myIsDie=true;
		UIManager.getInstance().setInGameUIEnable(false);
		GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_GameOver);
		if(Game.getInstance().myIsTutorialMode){
			Game.getInstance().GameOver();
		}else{
			
			if(Game.getInstance().isRateShow()){
				UIManager.getInstance().ShowRateUsPopUp();
				return;
			}else{
				Firebase.Analytics.FirebaseAnalytics.LogEvent("LOSE_LEVEL","LEVEL",myLevel);
				
				if(Game.getInstance().myIsContinued){
					
					Game.getInstance().GameOver();
					
				}else{
					if(GenericSingletonClass<AdsManager>.Instance.isVideoAvailable() || !GenericSingletonClass<AdsManager>.Instance.myIsEnable){
					UIManager.getInstance().ShowContinuePopUp();
					}else{
					Game.getInstance().GameOver();
					}
				}
			}
		}
		
		gameObject.transform.parent=Game.getInstance().getRootObject().transform;
	}
	
	public void Stun(){
	
		myAnimator.Play("Stun");
		myStunTimer=STUN_TIME;
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_DROP);
	}
	
	public void Attack(int level,int dir){
		
		if(myStunTimer>0 || !gameObject.activeSelf)
			return;
		
		
		myAnimator.Play("Attack");
		myRender.flipX=dir==1;
		
		GameObject obj=StageManager.getInstance().getLevelBlock(level,dir);
		
		//----------------------------飞出去的炸弹
		
		GameObject bullet=GameObject.Instantiate(myObj_RefBullet) as GameObject;
		bullet.transform.parent=Game.getInstance().getRootObject().transform;
		
		// The bullet starts at the character, one unit lower in z, and is tilted 65 degrees
		// against the attack side. In 0.1 s it flies to the block plus 120 units toward that side,
		// then is destroyed.
		bullet.transform.position=transform.position-new Vector3(0,0,1);
		bullet.transform.localScale=new Vector3(1,1,1);
		bullet.transform.eulerAngles=new Vector3(0,0,  dir*-1*65);
		LeanTween.moveLocal(bullet,obj.transform.localPosition+new Vector3(120*dir,120,0),0.1f)
		.setEaseInSine()
		.setOnComplete(()=>
		{ 
			GameObject.DestroyObject(bullet); 
		});
		
		///------------继续执行障碍物的 attack
		StageManager.getInstance().AttackObstacle(level,dir);
	}
	
	public void LeftAction(){
		
		int tempDir=-1;
		// A returnable obstacle on the next level to the left is attacked rather than jumped to.
		if(StageManager.getInstance().getBlockStatus(myLevel+1,tempDir)==ConstentRes.STATUS_RETURN){
			Attack(myLevel+1,tempDir);
			return;
		}else{
			//如果是冲撞的是一个坑，那么正常跳跃起动画
			myRender.flipX=false;
			
			if(isAbleToMoving()){
				myPreDir=-1;
				if(myStunTimer<=0)
				myAnimator.Play("Jump");
				JumpLeft();
			}
			
		}
	}
	
	/// <summary>
	/// Mirror of LeftAction for the right side; both directions jump through JumpLeft using
	/// myPreDir.
	/// </summary>
	public void RightAction(){
		int tempDir=1;
		if(StageManager.getInstance().getBlockStatus(myLevel+1,tempDir)==ConstentRes.STATUS_RETURN){
			Attack(myLevel+1,tempDir);
			return;
		}else{
			//如果是冲撞的是一个坑，那么正常跳跃起动画
			myRender.flipX=true;
			
			if(isAbleToMoving()){
				myPreDir=1;
				if(myStunTimer<=0)
				myAnimator.Play("Jump");
				JumpLeft();
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		
		if(!gameObject.activeSelf){
			return;
		}
		
		// A coin adds one extra coin and is hidden, a fireball stuns, and a flower plays its kill
		// animation, then calls Die.
		if(other.gameObject.tag.CompareTo("Coin")==0)
		{
			Game.getInstance().myExtraCoin+=1;
			other.gameObject.SetActive(false);
			GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_LOOT);
		}
		if(other.gameObject.tag.CompareTo("FireBall")==0)
		{
			Stun();//角色晕眩后的效果
			//音效。炸弹撞到自己的时候
			GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_HIT);
		}
		else if(other.gameObject.tag.CompareTo("Flower")==0){
			Flower flowerClass=other.gameObject.GetComponent<Flower>();
			flowerClass.SetAnimationEndCallBack(Die);
			flowerClass.setKill(myDir);
			gameObject.SetActive(false);
		}
	}
	
	public void setPause(bool pause){
		if(pause){
			myAnimator.speed=0;
			if(myDieEff){
				Animator anim=myDieEff.GetComponentInChildren<Animator>();
				if(anim){
					anim.speed=0;
				}
			}
		}else{
			myAnimator.speed=1;
			if(myDieEff){
				Animator anim=myDieEff.GetComponentInChildren<Animator>();
				if(anim){
					anim.speed=1;
				}
			}
		}
	}
	 
	 private void Die2()
	 {
	  myDieEff=GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Eff_Die"));
	  myDieEff.transform.parent=Game.getInstance().getRootObject().transform;
	  myDieEff.transform.localScale=new Vector3(1,1,1);
	  // The death effect appears 20 units above the bottom edge of the camera view, at the
	  // character's x.
	  myDieEff.transform.position = new Vector3(transform.position.x,CamControl.getInstance().gameObject.transform.position.y - Screen.height/2 + 20 ,
	   transform.position.z);
	 }

}
