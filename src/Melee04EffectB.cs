/*
 * Passes damage and caster down to its trigger part, which needs the caster before anything
 * enters.
 */
using UnityEngine;

public class Melee04EffectB : MyGameObject {
	public Melee04EffBPart partClass;
	
	public void setDmg(int dmg){
		partClass.myDmg = dmg;
	}
	
	public void setCast( MainChar mChar ){
		partClass.caster = mChar;
	}
	
}
