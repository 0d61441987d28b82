/*
 * Forms 0 and 1 spawn an effect at positionObj facing the main character's yaw, give it the
 * character as caster, play a sound and return false. Form 1 also spawns a bomb effect at the same
 * point. Form 2 returns true.
 */
using UnityEngine;

public class Melee06 : MeleeWeapon {

	public Transform positionObj;			
	protected override bool Effect0() {
		
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-melee06-a3c",positionObj.position);
		eff.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		Melee06Effect newEff = eff.GetComponent<Melee06Effect>();
		newEff.setCaster(MainChar.getInstance());
		SoundManager.getInstance().PlaySoundEffect("gun05",transform.position);
			return false;
	}
	protected override bool Effect1() {
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-melee06-a3c_2",positionObj.position);
		eff.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		Melee06Effect newEff = eff.GetComponent<Melee06Effect>();
		newEff.setCaster(MainChar.getInstance());
		
		// The bomb effect gets the same yaw but no caster.
		GameObject eff2 = EffectManager.getInstance().createEffectAtPoint("eff-melee06-bomb",positionObj.position,5);
		eff2.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		
		SoundManager.getInstance().PlaySoundEffect("gun05",transform.position);
			return false;
	}
	protected override bool Effect2() {
	
			return true;
	}
}
