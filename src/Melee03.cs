/*
 * Forms 0 and 1 spawn the same effect at positionObj and hand it the main character as caster,
 * with a start time of 0.38. Their end times are 0.382 and 0.9. Each plays a sound and returns
 * false; form 2 returns true.
 */
using UnityEngine;

public class Melee03 : MeleeWeapon {
	/// <summary>
	/// Holds only the most recently spawned effect.
	/// </summary>
	GameObject eff;
	public Transform positionObj;
	void FixedUpdate()
	{
		
	}
	
	protected override bool Effect0() {
		
		
		
			eff = EffectManager.getInstance().createEffectAtPoint("eff-melee03-a1c",positionObj.position);
			eff.transform.localRotation = transform.localRotation;
			Melee03EffectA temEff = eff.GetComponent<Melee03EffectA>();
			SoundManager.getInstance().PlaySoundEffect("Melee05",transform.position);
			temEff.caster = MainChar.getInstance();
			temEff.startTime = 0.38f;
			temEff.EndTime = 0.382f;
			temEff.Init();
			// Parenting to positionObj, zeroing the local position and then unparenting places the
			// effect exactly on the anchor and leaves it free in world space.
			eff.transform.parent = positionObj;
			eff.transform.localPosition = Vector3.zero;
			eff.transform.parent = null;
			
			
			return false;
	}
	protected override bool Effect1() {
		
		
		
			eff = EffectManager.getInstance().createEffectAtPoint("eff-melee03-a1c",positionObj.position);
			eff.transform.localRotation = transform.localRotation;
			Melee03EffectA temEff = eff.GetComponent<Melee03EffectA>();
			temEff.caster = MainChar.getInstance();
			temEff.startTime = 0.38f;
			temEff.EndTime = 0.9f;
			SoundManager.getInstance().PlaySoundEffect("Melee05",transform.position);

			temEff.Init();
			eff.transform.parent = positionObj;
			eff.transform.localPosition = Vector3.zero;
			eff.transform.parent = null;
			return false;
	}
	protected override bool Effect2() {
			return true;
	}
}
