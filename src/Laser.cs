/*
 * Enemy laser whose lifetime and laserLength both come from the length of the eff-laser clip on
 * laserObj. Each physics step it counts down, widens its box collider during the last 40 percent
 * of its life, disables the collider in the final 0.1 second, and destroys itself at zero. While
 * enableLaser is set, a trigger entry by a player who is not jumping deals randomized damage,
 * calls crushByOther, and spawns a hit effect.
 */
using UnityEngine;

public class Laser : EnemyBullet {
	private Animation myAnim;
	public bool enableLaser;
	public GameObject laserObj;
	public float laserLength;
	protected BoxCollider box;
	
	void Awake(){
		myAnim = (Animation)laserObj.GetComponent("Animation");
		laserLength = lifeTime = myAnim["eff-laser"].length;
		box = this.GetComponent<BoxCollider>();
	}
	void Start () {
	}
	
	protected virtual void laserHit(GameObject other , bool isCrush, bool isMental){
		MainChar localmainChar = other.GetComponent<MainChar>();
		
		if(localmainChar != null && localmainChar.Status != (int)MainChar.PlayerStatus.JUMPING){
			Vector3 distance = other.transform.position - this.transform.position;
			distance = distance.normalized;
			//Random num generator
			Random.seed = (int) System.DateTime.Now.Ticks;
			// Damage is scaled by a factor from 0.75 to 1.35 and then truncated, so a base of 3
			// gives 2 to 4.
			float rf = Random.Range(0.75f , 1.35f);
			int finalDmg = (int)(this.myDmg * rf);
			distance = new Vector3(distance.x, -1.0f, distance.z);
			Debug.Log("finalDmg " + finalDmg);
			localmainChar.getHit(Vector3.zero , finalDmg , isMental);
			if (isCrush)
				localmainChar.crushByOther(distance , 1);
			Vector3 localVector3 = this.gameObject.transform.rotation.eulerAngles;
			
			Vector3 effectPos = new Vector3(other.transform.position.x,
											other.transform.position.y+1.2f,
											other.transform.position.z);
			GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-hit01" , effectPos , 0.3f);
			effectObj.transform.eulerAngles = new Vector3(localVector3.x, localVector3.y + 90 , localVector3.z);
			effectObj.transform.localScale = new Vector3(bulletScale , bulletScale , bulletScale);
		}
	}

	void OnTriggerEnter (Collider other) {
		if(!enableLaser)
			return;
		laserHit(other.gameObject , true , true);
	}

	void OnTriggerStay(Collider other) {
	}
	
	void FixedUpdate () {
		if(this.lifeTime > 0){
			this.lifeTime -= Time.deltaTime;
			
			if(lifeTime > laserLength*0  && lifeTime < laserLength*0.4f){
				if(box.size.x < 32){
					box.size = new Vector3(box.size.x+Time.deltaTime*500 , box.size.y, box.size.z);
					// Moving the centre to minus half the width makes the box grow from the
					// laser's origin along negative x only.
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
