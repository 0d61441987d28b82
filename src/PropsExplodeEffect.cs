/*
 * Base explosion. Once enabled, every FixedUpdate finds all colliders within the sphere and lets
 * explodeEvent hurt and push players and enemies. Subclasses change the hit response, the damage
 * and the trigger through the virtual methods; disalbeExplode stops the explosion.
 */
using UnityEngine;

public class PropsExplodeEffect : MonoBehaviour {
	protected Animation myAnim;
	protected bool isExplode = false;
	
	protected SphereCollider collider;
	
	protected float getTime;
	
	protected bool isSetup = false;
	
	protected int myDmg = 0;
	
	protected float radius = 4.5f;
	
	/// <summary>
	/// Fraction used for both damage formulas: 0.2 unless setDamge changes it.
	/// </summary>
	protected float myDmgPercentage = 0.2f;
	
	// Use this for initialization
	void Start () {
		myAnim = (Animation)gameObject.GetComponent("Animation");
		isExplode = false;
		collider = GetComponent<SphereCollider>();
		isSetup = true;
	}
	
	public void setDamage(int dmg){
		myDmg = dmg;
	}
	
	/// <summary>
	/// The direction is flattened and then given a fixed 0.3 lift, so the vector is not unit
	/// length.
	/// </summary>
	protected void pushObject(GameObject obj){
		Vector3 Dir = obj.transform.position - transform.position;
		Dir = Dir.normalized;
		Vector3 PushDir = new Vector3(Dir.x,0.3f,Dir.z);
		obj.rigidbody.AddForce(PushDir*100);
	}
	
	protected Vector3 calDirectionForce(GameObject obj){
		Vector3 Dir = obj.transform.position - transform.position;
		Dir = Dir.normalized;
		Vector3 PushDir = new Vector3(Dir.x,0.3f,Dir.z);
		return PushDir*1000;
	}
	
	public void setDamge(float dmgPercentage){
		myDmgPercentage =  dmgPercentage;
	}
	// Update is called once per frame
	void FixedUpdate () {
		// Keeps exploding every physics step until disalbeExplode clears the flag.
		if(!isExplode) return;
		explode();
	}
	
	protected virtual bool isObjectExplode(GameObject obj){
		return true;
	}
	
	protected virtual void explode(){
		radius = collider.radius * transform.localScale.x;
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider hit in hitColliders){
			if(!hit)continue;
			explodeEvent(hit);
		}
	}
	
	protected virtual void explodeEvent(Collider hit){
		
		if(!isSetup)return;
		radius = collider.radius * transform.localScale.x;
		if(hit.gameObject.tag.CompareTo("Player") == 0) {//Player
			MainChar mainChar = hit.gameObject.GetComponent<MainChar>();
			if(mainChar.Status == Actor.STATUS_BLOW || mainChar.Status == Actor.STATUS_AWAKING) return;
			//add force
			Vector3 playerPos = mainChar.gameObject.transform.position;
			// Moves the blast to the player's height so only horizontal distance counts.
			Vector3 explodePos = new Vector3(transform.position.x,playerPos.y,transform.position.z);
			float Dist = Vector3.Distance (explodePos,playerPos) ;
			if (radius-Dist >= 0 ) { 
				Vector3 dist = playerPos- explodePos;
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
				// Damage is max HP times the fraction, scaled by a random 0.7 to 1.3: max HP 1000
				// at 0.2 gives 200, so 140 to 260.
				int finalDmg = (int)((float)calDmg(hit.gameObject)*UnityEngine.Random.Range(0.7f,1.3f));
				// The push is applied only when getHit returns true. It fades from 20 at the
				// centre to 0 at the edge: radius 4.5 and distance 1.5 give 20*3/4.5, about 13.3.
				if(mainChar.getHit(Vector3.zero,finalDmg,false))
				mainChar.crushByOther(dist.normalized,20.0f*(radius-Dist)/radius);
			}
		}else if(hit.gameObject.tag.CompareTo("Enemy") == 0){
			Enemy e = hit.gameObject.GetComponent<Enemy>();
			if(e.Status == Actor.STATUS_BLOW || e.Status == Actor.STATUS_AWAKING) return;
			e.setKnockBack();
			hit.rigidbody.AddExplosionForce(40000f,transform.position,radius);
			bool isDie = isObjectExplode(hit.gameObject);
			if(e && isDie){
				// Enemy damage is 50 plus a tenth of current HP times the fraction: 1000 HP at 0.2
				// gives 50+20 = 70.
				e.getHit(true,50+(int)(e.curHp *myDmgPercentage /10),1,MainChar.getInstance().gameObject);
			}
		}
	}
	
	protected virtual int calDmg(GameObject hitObject){
		MainChar mainChar = hitObject.GetComponent<MainChar>();
		return (int)(mainChar.myCharStat.myMaxHP * myDmgPercentage);
	}
	
	protected virtual void enalbeExplode(){
		isExplode = true;
		
	}
	protected void disalbeExplode( ){
		if(collider == null) return;
		isExplode = false;
		collider.enabled = false;
	}
}
