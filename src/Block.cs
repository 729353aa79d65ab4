/*
 * Drives one platform block. The first part is a crumble timer: once started, it shakes the block,
 * fades its sprite alpha, and finally plays a break animation and marks the block fallen. The
 * second part is an optional obstacle child spawned by GenObstacle, whose hit points are copied
 * into that obstacle Animator's "Hp" integer. Callers set the timer with setTimer, start it
 * through StartToBreak and tick it each frame via Process. Init must run first, so that shakes aim
 * at an offset from the stored rest height. myStatus holds ConstentRes status codes that hits,
 * removals and activation rewrite.
 */
using UnityEngine;

public class Block : MonoBehaviour 
{
	[SerializeField]
	private float myTimer;
	[SerializeField]
	private bool myStartToBreak;
	[SerializeField]
	private float myMaxTime;
	[SerializeField]
	private SpriteRenderer myRender;
	[SerializeField]
	private Animator myAnim;
	/// <summary>
	/// Local rest height captured by Init; every shake tween targets this plus 6, so calling Init
	/// while the block is displaced shifts all later shakes.
	/// </summary>
	private float myOrgY;
	private int myType;
	private Sprite[] myLst_BlkSprite = new Sprite[4];
	public bool myHaveDefBlk;
	public Obstacle myObstacleClass;
	public int myStatus = ConstentRes.STATUS_SAFE;
	/// <summary>
	/// Obstacle hit points, -1 until SetMaxHp sets them; HitObstacle and HitDefendBlock lower them
	/// and clamp at 0.
	/// </summary>
	private int myHp = -1;
	private int myMaxHp = -1;
	public int myLevel;
	private int myObsType = -1;

	public int getType()
	{
		return myType;
	}

	public void Init()
	{
		myOrgY = transform.localPosition.y;
	}

	public void setTimer(float time)
	{
		if(gameObject.activeSelf)
		{
			myAnim.Play("platform_1_1");
		}
		myStartToBreak = false;
		// Timer and maximum are reset together, so the ratio used in Process and ShakeAgain starts
		// at 1.
		myMaxTime = myTimer = time;
	}

	public float getMaxTime()
	{
		return myMaxTime;
	}

	public void setType(int type, Sprite tex)
	{
		myRender.gameObject.SetActive(false);
		myType = type;
		myRender.sprite = tex;
		myRender.gameObject.SetActive(true);
	}

	public void setSprite(Sprite[] spriteLst)
	{
		myLst_BlkSprite = spriteLst;
	}

	public void StartToBreak()
	{
		if(myStartToBreak)
		{
			return;
		}
		// A timer of -1 marks a block that never crumbles, so no shake or countdown starts.
		if(myTimer == -1f)
		{
			return;
		}
		// The first shake runs even on an inactive block, but the break flag is set only when
		// active, so an inactive block's ShakeAgain chain ends after this shake.
		LeanTween.moveLocalY(gameObject, myOrgY + 6, 0.5f).setEase(LeanTweenType.easeShake).setOnComplete(ShakeAgain);
		if(gameObject.activeSelf)
		{
			myStartToBreak = true;
		}
	}

	private void ShakeAgain()
	{
		if(!gameObject.activeSelf || !myStartToBreak)
		{
			return;
		}
		// Each repeat shake lasts half the remaining time fraction in seconds; e.g. 1.5 of 3
		// seconds left gives 0.25 s, so shakes quicken as the block nears breaking.
		float time = ((myTimer / myMaxTime) / 2);
		LeanTween.moveLocalY(gameObject, myOrgY + 6, time).setEase(LeanTweenType.easeShake).setOnComplete(ShakeAgain);
	}

	public void SetColor(Color color)
	{
		myRender.color = color;
	}

	public void SetMaxHp(int hp)
	{
		// Sets current and maximum together and pushes the value to the obstacle's Animator only
		// if an obstacle is already attached; GenObstacle therefore re-sends Hp after attaching
		// the new one.
		myMaxHp = myHp = hp;
		if(myObstacleClass != null)
		{
			Animator anim = myObstacleClass.gameObject.GetComponent<Animator>();
			anim.SetInteger("Hp", myHp);
		}
	}

	public void HitDefendBlock(int dmg)
	{
		
		myHp -= dmg;
		// At zero the block reverts to STATUS_SAFE; the Animator update below still runs, so both
		// hit sounds play on the breaking hit when an obstacle exists.
		if(myHp <= 0)
		{
			myHp = 0;
			GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_ROCKHIT1);
			myStatus = ConstentRes.STATUS_SAFE;
		}

		if(myObstacleClass != null)
		{
			Animator anim = myObstacleClass.gameObject.GetComponent<Animator>();
			anim.SetInteger("Hp", myHp);
			GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_ROCKHIT2);
		}
	}

	public void GenObstacle(int obsType)
	{
		GameObject newObj = null;
		myObsType = obsType;
		// Code 1 spawns a Flower and marks the block STATUS_DIE. Code 2 spawns nothing and gives a
		// 0.3 s crumble timer. Codes 3 and 4 spawn a DefendBlock with 1 or 2 hp and STATUS_RETURN.
		// Code 5 spawns a FireBallTrigger and leaves status unchanged. Any other value acts like
		// 3.
		switch(obsType)
		{
		case 1:
			newObj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Flower")) as GameObject;
			myStatus = ConstentRes.STATUS_DIE;
			break;
		case 2:
			newObj = null;

			float timer = 0.3f;
			setTimer(timer);


			break;
		case 3:
			newObj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/DefendBlock")) as GameObject;
			SetMaxHp(1);
			myStatus = ConstentRes.STATUS_RETURN;
			break;
		case 4:
			newObj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/DefendBlock")) as GameObject;
			SetMaxHp(2);
			myStatus = ConstentRes.STATUS_RETURN;
			break;

		case 5:
			newObj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/FireBallTrigger")) as GameObject;
			break;

		default:
			newObj = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/DefendBlock")) as GameObject;
			SetMaxHp(1);
			myStatus = ConstentRes.STATUS_RETURN;

			break;
		}

		if(newObj != null)
		{
			newObj.transform.parent = gameObject.transform;
			// The flower sits 20 units higher at 0.8 scale; every spawned obstacle is parented to
			// the block at z -2, in front of it.
			if(obsType == 1)
			{
				newObj.transform.localPosition = new Vector3(-120, 120, -2);
				newObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			}
			else
			{
				newObj.transform.localPosition = new Vector3(-120, 100, -2);
				newObj.transform.localScale = new Vector3(1f, 1f, 1);
			}

			myObstacleClass = newObj.GetComponent<Obstacle>();
			if(myObstacleClass != null)
			{
				myObstacleClass.Init();

				Animator anim = myObstacleClass.gameObject.GetComponent<Animator>();
				// Only the defend-block kinds drive the Hp parameter; the flower and fire-ball
				// kinds are not given one.
				if(anim != null && obsType != 1 && obsType != 2 && obsType != 5)
				{
					anim.SetInteger("Hp", myHp);
				}
			}
		}
	}

	public int getObsType()
	{
		return myObsType;
	}

	public void setBlockActive(bool flag)
	{
		gameObject.SetActive(flag);
		if(flag)
		{
			myStatus = ConstentRes.STATUS_SAFE;
		}
		else
		{
			myStatus = ConstentRes.STATUS_FALL;
		}
	}

	public void PlayBlockDie()
	{
		// The type-specific break clip plays when the sprite name contains that type's idle name,
		// e.g. type 0 needs "platform_1_1" and plays "platform_1_break"; otherwise the generic
		// "platform_1_break2" plays.
		string idleAnim = "platform_" + (myType + 1) + "_1";
		if(myRender.sprite.name.Contains(idleAnim))
		{
			myAnim.Play("platform_" + (myType + 1) + "_break");
		}
		else
		{
			myAnim.Play("platform_1_break2");
		}
		myStatus = ConstentRes.STATUS_FALL;
	}

	public int getStatus()
	{
		return myStatus;
	}

	public void HitObstacle()
	{
		myHp--;

		// A rock-hit effect spawns one unit in front of the obstacle on every hit, whether lethal
		// or not.
		GameObject eff = GameObject.Instantiate(ResManager.getInstance().getRef("Prefab/Eff_Rock")) as GameObject;
		eff.transform.parent = gameObject.transform;
		eff.transform.localScale = new Vector3(1, 1, 1);

		eff.transform.localPosition = myObstacleClass.gameObject.transform.localPosition + new Vector3(0, 0, -1);

		if(myHp <= 0)
		{
			if(myObstacleClass != null)
			{
				GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_ROCKHIT1);
				// A destroyed obstacle may drop a coin, subject to CoinManager's random rate. The
				// coin is placed 40 units below the obstacle and named with this block's level, so
				// later culling can find it.
				GameObject coin = CoinManager.getInstance().genCoin(myLevel);
				if(coin != null)
				{
					coin.transform.parent =transform;
					coin.transform.localPosition = myObstacleClass.gameObject.transform.localPosition + new Vector3(0, -40, 0);
					coin.transform.localScale = new Vector3(1,1,1);

				}
				myObstacleClass.DestoryEvent();
				myObstacleClass = null;
			}

			myHp = 0;
			myStatus = ConstentRes.STATUS_SAFE;
		}
		else
		{

			GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_ROCKHIT2);
			if(myObstacleClass != null)
			{
				Animator anim = myObstacleClass.gameObject.GetComponent<Animator>();
				anim.SetInteger("Hp", myHp);
			}
		}

	}

	public void RemoveObstacle()
	{
		// Unlike DestoryObs, this clears hp and status even when no obstacle exists, and it
		// chooses STATUS_FALL for a hidden block.
		myHp = 0;
		if(gameObject.activeSelf)
		{
			myStatus = ConstentRes.STATUS_SAFE;
		}
		else
		{
			myStatus = ConstentRes.STATUS_FALL;
		}
		if(myObstacleClass != null)
		{
			Destroy(myObstacleClass.gameObject);
			myObstacleClass = null;
		}
	}

	public void ActivateObs(int dir)
	{
		// Passes the side (-1 left, 1 right, as Level.ActivateObstacle sends it) to the obstacle's
		// kill action.
		myObstacleClass.setKill(dir);
	}

	public void DestoryObs()
	{
		if(myObstacleClass != null)
		{
			myObstacleClass.DestoryEvent();
			myObstacleClass = null;
			myHp = 0;
			myStatus = ConstentRes.STATUS_SAFE;
		}
	}

	public void Process(float dt)
	{
		if(myStartToBreak)
		{
			if(myTimer > 0)
			{
				myTimer -= dt;
				// Alpha fades linearly from 1.0 to 0.2 as time runs out; e.g. half the time left
				// gives 0.5*0.8+0.2 = 0.6.
				myRender.color = new Color(myRender.color.r, myRender.color.g, myRender.color.b, (myTimer / myMaxTime) * 0.8f + 0.2f);
				// On expiry the break animation plays, and if the character is on this block's
				// level, it is asked to re-check whether it is on a floor.
				if(myTimer <= 0)
				{
					PlayBlockDie();
					if(Chararacter.getInstance().getMyLevel() == myLevel)
					{
						Chararacter.getInstance().CheckOnFloor();
					}
				}
			}
		}
	}
}
