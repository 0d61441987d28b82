/*
 * Hands the caster and this object's x scale to its damage part.
 */
using UnityEngine;

public class Melee04EffA : MyGameObject {
	public Melee04EffAPart partClass;
	
	public void setCaster( MainChar mChar ) {
        partClass.caster = mChar;
        partClass.setScale(transform.localScale.x);
	}
}
