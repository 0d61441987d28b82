/*
 * Rocket blast trigger that takes its damage from the player's calRangeDmg and plays the gun07
 * sound on creation. Each trigger entry damages a living Enemy and restores the player's PP if
 * that enemy dies, or messages an Obstacle without requiring a receiver.
 */
using UnityEngine;
public class RocketBulletExplode : Bullet {

	protected SphereCollider Sphere;

	void Awake(){
		Sphere = this.GetComponent<SphereCollider>();
		myDmg = MainChar.getInstance().calRangeDmg(this);
		MainChar.getInstance().PlaySoundEffect("gun07");
		myInited = true;
	}
	
	void OnTriggerExit(Collider other) {
		
	}
	void OnTriggerEnter (Collider other) {
		triggerCollision (other);
	}
	
	void OnTriggerStay(Collider other)
	{
		
	}
	
	void triggerCollision(Collider other){
		if (!myInited)
			return;
		if(other.gameObject.tag == "Enemy"){
			Enemy en = other.gameObject.GetComponent<Enemy>();

			if(en != null && !en.getIsDie() ){
				en.isdmgCritical = this.isCritical;

				bool isHurt = en.getHit(false , myDmg , 2 , attacker);
				if (en.curHp <= 0){
					MainChar.getInstance().restoreMyPP();
				}
			}
		
			}else if(other.gameObject.tag == "Obstacle"){
			other.gameObject.SendMessage("getHit" , SendMessageOptions.DontRequireReceiver);
			}
		}
}
