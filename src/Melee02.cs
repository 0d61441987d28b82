/*
 * Every form returns true without spawning anything, the same result the base hooks give.
 */
using UnityEngine;

public class Melee02 : MeleeWeapon {
	
	protected override bool Effect0() {
			return true;
	}
	protected override bool Effect1() {
			return true;
	}
	protected override bool Effect2() {
			return true;
	}
}
