/*
 * Short player laser whose lifetime is the equipped weapon's maximum range divided by 100, so a
 * range of 300 lasts 3 seconds. While it lives, each physics step shrinks the depth of its box
 * collider by the elapsed time, and the player's Type10IsShort flag stays set until expiry clears
 * it. The laser is not destroyed on contact. Each trigger entry damages a living Enemy, messages
 * an Obstacle or Props object, and ignores Respawn.
 */
using UnityEngine;

public class BulletSmallLaser : Bullet {

	float gettime = 0;
	void Awake(){
		this.lifeTime = MainChar.getInstance().myWeapon.myMaxRange/100f;
		this.box = this.GetComponent<BoxCollider>();
		MainChar.getInstance().Type10IsShort = true;
		MainChar.getInstance().PlaySoundEffect("gun04");
		myInited = true;
	}

	void FixedUpdate () {
		gettime += Time.deltaTime;
		this.spreadFactor = 0;
		this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x,this.gameObject.transform.localScale.y,this.gameObject.transform.localScale.z);
		if(this.lifeTime > 0){
			this.box.size = new Vector3(this.box.size.x,this.box.size.y,this.box.size.z - Time.deltaTime);
			this.lifeTime -= Time.deltaTime;
		} else {
			MainChar.getInstance().Type10IsShort = false;
			Destroy(this.gameObject);
		}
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
				
				// Damage is scaled by a random factor from 0.75 to 1.35 and then truncated, so a
				// base of 10 gives 7 to 13.
				float rm = UnityEngine.Random.Range(0.75f, 1.35f);
				int finalDmg = (int)(this.myDmg * rm);

				bool isHurt = en.getHit(false , finalDmg , 2 , attacker);

				if (en.curHp <= 0){
					MainChar.getInstance().restoreMyPP();
				}

				GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-hit01" , other.gameObject.transform.position , 0.3f);
				eff.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);
			}
		} else if(other.gameObject.tag == "Obstacle"){
			other.gameObject.SendMessage("getHit");
		} else if(other.gameObject.tag == "Props"){
			other.gameObject.SendMessage("getHit", 1);
		} else if(other.gameObject.tag == "Respawn"){
		}
	}
}
