/*
 * Form 0 spawns a smash effect and form 1 a crack effect at positionObj. Each faces the main
 * character's yaw, gets the character as caster, plays its own sound and returns false. Form 2
 * returns true.
 */
using UnityEngine;

public class Melee04 : MeleeWeapon {
	
	public Transform positionObj;
	protected override bool Effect0() {
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-melee04-a3c-smash",positionObj.position);
		// Only the yaw is copied, so pitch and roll stay zero.
		eff.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		Melee04EffA newEff = eff.GetComponent<Melee04EffA>();
		newEff.setCaster(MainChar.getInstance());
		SoundManager.getInstance().PlaySoundEffect("Melee04b",transform.position);
			return false;
	}
	protected override bool Effect1() {
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-melee04-a3c-crack",positionObj.position);
		eff.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		SoundManager.getInstance().PlaySoundEffect("Melee04a",transform.position);
		Melee04EffectB newEff = eff.GetComponent<Melee04EffectB>();
		newEff.setCast(MainChar.getInstance());
		return false;
	}
	protected override bool Effect2() {
			return true;
	}
}
