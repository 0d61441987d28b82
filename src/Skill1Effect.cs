/*
 * Damage volume that is active only after init. Every enemy, obstacle or prop it touches is hit on
 * entry and again on every physics step while it stays, with no cooldown between hits.
 */
using UnityEngine;

public class Skill1Effect : MonoBehaviour {

	protected float myDmg;
	
	private bool myInitFlag = false;
	
	
	public void init( float Dmg ){
         
		myDmg=Dmg;
        
        myInitFlag=true;
        
	}
	
	void OnTriggerEnter(Collider other){
        
		if(!myInitFlag) return;
		EffectHitEvent(other);
	}
	
	void OnTriggerStay(Collider other){
		if(!myInitFlag) return;
		EffectHitEvent(other);
	}
	
	protected void EffectHitEvent(Collider other){
		
		
		if(other.gameObject.tag.CompareTo("Enemy") == 0 ){//Enemy
	
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if(enemy != null){
                if(enemy.Status == 3 || enemy.Status == Actor.STATUS_BLOW) return;
				if(!enemy.getIsDie()){
					enemy.isdmgCritical=true;
					// Each hit rolls 0.8 to 1.2 times the base damage: a base of 100 gives 80 to
					// 120.
					float seed = UnityEngine.Random.Range(0.8f,1.2f);
					enemy.getHit(true,(int)(myDmg*seed),1,MainChar.getInstance().gameObject);
					
					float stunSeed = UnityEngine.Random.Range(0f,1f);
					// Hit status is added when the roll exceeds skillChargeStun, so a value of 0.3
					// adds it about 70% of the time.
					if(stunSeed > MainChar.getInstance().skillChargeStun){
						enemy.addStatus(Actor.STATUS_HIT);
					}
					
					enemy.setKnockBack();
                    Vector3 pushVec = enemy.gameObject.transform.position- transform.position;
                    Vector3 pushVec2 = new Vector3(pushVec.x,0.01f,pushVec.z);
                    // The offset is not normalized, so speed grows with distance: an enemy 2 units
                    // away gets speed 40, vertical offset included.
                    Vector3 pushForce = pushVec*20;
                    enemy.rigidbody.velocity = pushForce;
                    
					// Killing an enemy restores the player's PP.
					if(enemy.curHp <= 0){
                        MainChar.getInstance().restoreMyPP();
					}
				}
			}
		}else if(other.gameObject.tag.CompareTo("Obstacle") == 0 ){//-- Obstacle.
			other.gameObject.SendMessage("getHit");
				
		}else if(other.gameObject.tag.CompareTo("Props") == 0 ){// Destoryable
			other.gameObject.SendMessage("getHit",(int)1);
			
		}
	}
}
