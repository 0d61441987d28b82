/*
 * Damages and shoves whatever enters its trigger; each object is struck once per entry, since
 * nothing happens while it stays.
 */
using UnityEngine;

public class Melee04EffBPart : MonoBehaviour {
	public int myDmg;
	public MainChar caster;
	
	void OnTriggerEnter (Collider other) {
		attackObject(other.gameObject);
	}
	
	void OnTriggerStay(Collider other){
		
	}
	
	private void attackObject(GameObject obj){
		string objTag = obj.tag;
			if( objTag.CompareTo("Enemy") == 0 ){	

				attackEnemy(obj);	
				
				
			}else if( objTag.CompareTo("Props") == 0 ){
				attackProps(obj);	
				
			}else if( objTag.CompareTo("Obstacle") == 0 ){
				attackObstacle(obj);	
		}
	}
	
	private void attackEnemy(GameObject obj){
		Enemy enemy = obj.GetComponent<Enemy>();
		// Replaces any damage set through the owner with the caster's own melee value.
		myDmg = caster.calMeleeDmg( enemy );
        Vector3 pushVector= obj.transform.position - transform.position;
        // Dividing the height by ten keeps the push mostly flat: offset (3,4,0) becomes (3,0.4,0),
        // about (0.99,0.13,0) after normalizing, then times 30000.
        pushVector.y=pushVector.y/10;
        Vector3 pushForce = pushVector.normalized*30000;
		enemy.getHit(true,myDmg,1,caster.gameObject);     
        enemy.addForceToMe(pushForce);
	}
	
	private void attackProps(GameObject obj){
		obj.SendMessage("getHit",(int)1);
	}
	
	private void attackObstacle(GameObject obj){
		obj.SendMessage("getHit");
	}
}
