/*
 * One-shot blast. explodeRing collects every collider in the sphere and acts by tag: it damages
 * and throws enemies, hurts and shoves the player, and sends getHit to props and obstacles.
 * setDamage must come first.
 */
using UnityEngine;

public class Skill5ExplodeRing : MonoBehaviour {
	private int myDmg;
	public SphereCollider col;
	
	public void setDamage( int dmg ){
		myDmg = dmg;
	}
	
	public void explodeRing(){
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, col.radius * transform.localScale.x);
        foreach (Collider c in hitColliders){
        	if(c.gameObject.tag.CompareTo("Enemy") == 0 ){
				Enemy enemy = c.gameObject.GetComponent<Enemy>();
				// Force is applied only when getHit returns true and the enemy is neither blown
				// away nor dying.
				if(enemy.getHit(true,myDmg,2,MainChar.getInstance().gameObject)){
	                if(enemy.Status!=Enemy.STATUS_BLOW &&enemy.Status != Enemy.STATUS_DYING){
	                   c.gameObject.rigidbody.AddExplosionForce(120000f,transform.position,col.radius * transform.localScale.x, 0.1f);
	                }
				}
			}else if(c.gameObject.tag.CompareTo("Player") == 0 ){
				
				Vector3 dir = MainChar.getInstance().gameObject.transform.position - transform.position;
				dir = new Vector3(dir.x,0,dir.z);
				// The player takes a tenth by integer division, so 95 gives 9, and gets a flat
				// push of 10.
				MainChar.getInstance().getHit(Vector3.zero,(int)(myDmg/10), true);
				MainChar.getInstance().crushByOther(dir.normalized,10);
			}else if(c.gameObject.tag.CompareTo("Props") == 0 ){
				c.gameObject.SendMessage("getHit",(int)999);
			}else if(c.gameObject.tag.CompareTo("Obstacle") == 0 ){
				c.gameObject.SendMessage("getHit");
			}
        }
	}
}
