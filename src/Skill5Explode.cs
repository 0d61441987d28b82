/*
 * Passes damage and the explode call on to its ring, which does the hitting.
 */
using UnityEngine;

public class Skill5Explode : MonoBehaviour {
	public Skill5ExplodeRing ringClass;
	public void setDamage( int dmg ){
		ringClass.setDamage(dmg);
	}
	
	void Explode(){
		ringClass.explodeRing();
		
	}
}
