/*
 * Area-damage part. enableAttack gathers every collider inside the sphere and routes each one
 * through attackObject by tag, where enemies take caster-based damage plus a push or lift. caster
 * must be set, as Melee04EffA and Melee06Effect do, before any enemy is struck.
 */
using UnityEngine;

public class Melee04EffAPart : MyGameObject {
	public MainChar caster;
	
	private int myDmg;
	
	protected float timer;
	protected bool isattacked;
	
	protected SphereCollider myCollider;
    private float myScale = 1;
	// Use this for initialization
	void Start () {
		myCollider = GetComponent<SphereCollider>();
	}
    public void setScale(float scale){
        myScale = scale;
    }
	
	private void attackObject(GameObject obj){
		// No target is struck while timer is above zero.
		if(timer > 0)return;
		string objTag = obj.tag;
			if( objTag.CompareTo("Enemy") == 0 ){	

				attackEnemy(obj);	
				
				
			}else if( objTag.CompareTo("Props") == 0 ){
				attackProps(obj);	
				
			}else if( objTag.CompareTo("Obstacle") == 0 ){
				attackObstacle(obj);	
		}
	}
	
	private void enableAttack(){
        isattacked=true;
        
		// Reads the collider cached in Start, so Start must have run. Only the x scale counts:
		// radius 2 at scale 1.5 gives 3.
		float radius = myCollider.radius*gameObject.transform.localScale.x;
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider c in hitColliders){
        	attackObject( c.gameObject);
        }
	}
	
	private void attackEnemy(GameObject obj){
		Enemy enemy = obj.GetComponent<Enemy>();
		myDmg = caster.calMeleeDmg( enemy );
        bool isDie = enemy.getHit(true,myDmg,1,caster.gameObject);
        
        // Enemies more than 2 units above the centre keep their velocity; for all others it is
        // replaced.
        if ((enemy.gameObject.transform.position.y- transform.position.y)<=2){
            Vector3 charPos = MainChar.getInstance().gameObject.transform.position - transform.position;
            Vector3 enemyPos = enemy.gameObject.transform.position - transform.position;
            float dot = Vector3.Dot(charPos.normalized, enemyPos.normalized);
            // A dot below 0.7 means the enemy lies more than about 46 degrees from the player's
            // direction, seen from the centre. Such an enemy is pushed outward at speed 10 and
            // knocked back; otherwise it is tossed straight up at speed 3.
            if (dot<0.7){
                Vector3 dir = enemy.gameObject.transform.position - transform.position;
                dir.y=0;
                enemy.rigidbody.velocity = dir.normalized*10;
                enemy.setKnockBack();
            }else{
                enemy.rigidbody.velocity = new Vector3(0,3,0);
            }
        }
	}
	
	private void attackProps(GameObject obj){
		obj.SendMessage("getHit",(int)1);
	}
	
	private void attackObstacle(GameObject obj){
		obj.SendMessage("getHit");
	}
	
	void FixedUpdate(){
	
	}
}
