/*
 * Hands the player and this blast's x scale to its area-damage part.
 */
using UnityEngine;

public class Melee06Effect : MyGameObject {
	public Melee04EffAPart partClass;
	
	public void setCaster( MainChar mChar ) {
		partClass.caster = mChar;
        partClass.setScale(transform.localScale.x);
	}
}
