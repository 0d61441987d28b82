/*
 * Gives forms 0 to 2 of this melee weapon the same slash effect, spawned at the main character;
 * forms 3 and 4 keep the base behaviour.
 */
using UnityEngine;

public class Melee01 : MeleeWeapon {
	
	protected override bool Effect0() {
			Melee01Effect();
			return true;
	}
	protected override bool Effect1() {
			Melee01Effect();
			return true;
	}
	protected override bool Effect2() {
			Melee01Effect();
			return true;
	}

	void Melee01Effect()
	{
		GameObject eff =EffectManager.getInstance().createEffectAtPoint("eff-melee01-a2c",MainChar.getInstance().gameObject.transform.position);
	
	
	
		Animation myanim = eff	.GetComponentInChildren<Animation>();
				foreach (AnimationState state in myanim) {
						// Every animation state plays at the character's final weapon speed, so
						// faster weapons play the effect faster.
						state.speed =MainChar.getInstance().getWeaponFinalSpeed();
				}

		eff.transform.eulerAngles = MainChar.getInstance().gameObject.transform.eulerAngles-new Vector3(0,45,0);
		// Parented after the rotation is set, so the effect moves with the character.
		eff.transform.parent = MainChar.getInstance().gameObject.transform;
	}

}
