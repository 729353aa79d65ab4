/*
 * Animation events on the death effect play its sound, then call Die and destroy the effect.
 */
using UnityEngine;

public class Eff_Die : MonoBehaviour {

	void DieEvent()
	{
		Chararacter.getInstance().Die();
		GameObject.DestroyObject(gameObject);
	}
	
	void DieSoundEvent()
	{
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_DIE);
	}
}
