/*
 * Enemy laser whose lifetime and length come from the eff-laser clip on laserObj, and which uses
 * collisions rather than triggers and has no enable flag. A collision with a player who is not
 * jumping deals the unmodified damage, calls crushByOther, and spawns a hit effect at the laser's
 * height. A Terrain collision spawns an explosion effect at each contact point, scaled to match
 * the laser.
 */
using UnityEngine;

public class Laser02 : EnemyBullet {
	private Animation myAnim;
	public GameObject laserObj;
	public float laserLength;
	private BoxCollider box;
	void Awake(){
		myAnim = (Animation)laserObj.GetComponent("Animation");
		laserLength = lifeTime = myAnim["eff-laser"].length;
		box = this.GetComponent<BoxCollider>();
	}
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision) {
		MainChar localmainChar = collision.gameObject.GetComponent<MainChar>();
		
		if(localmainChar != null && localmainChar.Status != (int)MainChar.PlayerStatus.JUMPING){
			Vector3 distance = collision.gameObject.transform.position - this.transform.position;
			distance = distance.normalized;
			// The push direction keeps the horizontal offset from the laser and forces y to -1.
			distance = new Vector3(distance.x, -1.0f, distance.z);
			
			localmainChar.getHit(Vector3.zero , myDmg , isMental);
			localmainChar.crushByOther(distance , 1);
			Vector3 localVector3 = this.gameObject.transform.rotation.eulerAngles;
			
			Vector3 effectPos = new Vector3(collision.gameObject.transform.position.x,
											this.transform.position.y+1.2f,
											collision.gameObject.transform.position.z);
			GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-hit01" , effectPos , 0.3f);
			effectObj.transform.eulerAngles = new Vector3(localVector3.x, localVector3.y + 90 , localVector3.z);
			effectObj.transform.localScale = new Vector3(bulletScale , bulletScale , bulletScale);
		}
		
		if(collision.gameObject.tag.CompareTo("Terrain") == 0){
			foreach (ContactPoint contact in collision.contacts) {
				GameObject effect = EffectManager.getInstance().createEffectAtPoint("eff-Stinger_explode" , contact.point , 2);
				effect.transform.localScale = this.transform.localScale;
			}
		}
	}
	
	void OnCollisionStay(Collision collision) {
	}
	
	void FixedUpdate () {
		if(this.lifeTime > 0){
			this.lifeTime -= Time.deltaTime;
			
			// During the last 40 percent of the life, the box widens by 500 units per second until
			// it passes 32; with a 2 second clip, widening starts at 0.8 seconds left.
			if(lifeTime > laserLength*0  && lifeTime < laserLength*0.4f){
				if(box.size.x < 32){
					box.size = new Vector3(box.size.x+Time.deltaTime*500 , box.size.y, box.size.z);
					box.center = new Vector3(-box.size.x/2, box.center.y, box.center.z);
				}
			}
			
			if(lifeTime <= 0.1f){
				this.gameObject.collider.enabled = false;
			}
		}else{
			Destroy(this.gameObject);
		}
	}
}
