/*
 * Base class that runs one of five effect hooks, chosen by myForm.
 */
using UnityEngine;

public class MeleeWeapon : MyGameObject {
	public int myForm;
	public int myDmg;
	public Enemy target = new Enemy();
	/// <summary>
	/// Forms 0 to 4 call Effect0 to Effect4. Any other form returns true without running a hook, as
	/// does every hook a subclass leaves unoverridden.
	/// </summary>
	public virtual bool playEffect()
	{
		switch(myForm)
		{
		case 0:
				return Effect0();
			case 1:
				return Effect1();
			case 2:
				return Effect2();
			case 3:
				return Effect3();	
			case 4:
				return Effect4();	
			
		}
		return true;		
	}
	protected virtual bool Effect0() {
		return true;
	}
	protected virtual bool Effect1() {
		return true;
	}
	protected virtual bool Effect2() {
		return true;
	}
	protected virtual bool Effect3() {
		return true;
	}
	protected virtual bool Effect4() {
		return true;
	}
}
