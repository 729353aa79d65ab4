/*
 * A flower obstacle whose kill action hides the in-game UI, moves the flower forward and plays its
 * attack clip facing the given side. Each private method plays one sound effect.
 */
using UnityEngine;

public class Flower : Obstacle 
{
	
	public override void setKill(int dir)
	{

		UIManager.getInstance().setInGameUIEnable(false);
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -8);
		// Multiplying x scale by -dir mirrors the clip for dir 1 and keeps its facing for dir -1.
		transform.localScale = new Vector3(transform.localScale.x * dir * -1, transform.localScale.y, transform.localScale.z);
		myAnimator.Play("Flower_Attack_L", 0);
	}

	private void KissSoundvent()
	{
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_KISS);
	}

	private void KissfallEvent()
	{
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_KILLFALL);
	}
}
