/*
 * Player sticky bomb that flies for a lifetime of the weapon's maximum range divided by 100, then
 * drifts down toward a ground height set per stage. Touching Terrain pins it at that height at
 * once. Touching anything other than Terrain or Respawn stops it so that it drops straight down.
 * Once grounded, its collider is disabled and its velocity zeroed, and after the one-second delay
 * it is destroyed and spawns an explosion effect whose damage is set to 0.5.
 */
using UnityEngine;

public class BulletStickyBomb : Bullet {

	float delaytime = 1f;
	bool  checkCollision;
	bool  checkCollisionTerrain;
	
	void Awake(){
		this.lifeTime = MainChar.getInstance().myWeapon.myMaxRange/100f;
		this.box = this.GetComponent<BoxCollider>();
		MainChar.getInstance().PlaySoundEffect("gun01a");
		myInited = true;
	}

	void FixedUpdate () {
		this.spreadFactor = 0;
		if(this.gameObject.transform.localScale.y < 3){
			this.gameObject.transform.localScale = new Vector3(0.25f,0.25f,0.25f);
		}
		
		if(this.lifeTime > 0){
			this.lifeTime -= Time.deltaTime;
		} else {
			// The delay only falls after the flight lifetime is used up, so a bomb that lands
			// early still waits out the rest of its lifetime plus this delay before it explodes.
			delaytime -= Time.deltaTime;
			if(!checkCollisionTerrain){
				this.gameObject.transform.localRotation = new Quaternion(0,0,0,0);
				if(transform.position.y > getPosYByTerrain() && !checkCollision){
					this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z)
							- Vector3.down*-Time.deltaTime*4-Vector3.forward*-Time.deltaTime*2-Vector3.left*-Time.deltaTime*2;
				}else{
					this.gameObject.collider.enabled = false;
					checkCollisionTerrain = true;
				}
			}
		}
		if(checkCollisionTerrain){
			this.rigidbody.velocity = Vector3.zero;
			if(delaytime <=0){
				Destroy(this.gameObject);
				GameObject  effect = EffectManager.getInstance().createEffectAtPoint("eff-sticky-bomb-explode" , this.gameObject.transform.position , 1.3f);
				PropsExplodeEffect pExplode = effect.GetComponent<PropsExplodeEffect>();
				pExplode.setDamge(0.5f);
			}
		}
		// After hitting a non-terrain object, the bomb keeps zero velocity and sinks 4 units per
		// second until it reaches the stage ground height.
		if(checkCollision){
			this.rigidbody.velocity = Vector3.zero;
			this.gameObject.transform.localRotation = new Quaternion(0,0,0,0);
			if(transform.position.y > getPosYByTerrain()){
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z)
						- Vector3.down*-Time.deltaTime*4;
			}else{
				this.gameObject.collider.enabled = false;
				checkCollisionTerrain = true;
			}
		}
	}
	void OnCollisionEnter(Collision collision) {
		triggerCollision (collision);
	}
	
	void triggerCollision(Collision other){
		if (!myInited)
			return;
		if(!checkCollisionTerrain){
			if(other.gameObject.tag == "Terrain"){
				this.rigidbody.velocity = Vector3.zero;
				checkCollisionTerrain = true;
				this.gameObject.transform.localRotation = new Quaternion(0,0,0,0);
				if(transform.position.y > getPosYByTerrain())
					this.transform.position = new Vector3(this.transform.position.x, getPosYByTerrain(), this.transform.position.z);
				this.gameObject.collider.enabled = false;
			}
			else if(other.gameObject.tag == "Respawn"){
			}
			else{
				checkCollision = true;
			}
		}
	}
	
	/// <summary>
	/// Ground height for the current stage; stages 2 to 4 share one value, and any stage that is
	/// not listed gives 0.
	/// </summary>
	float getPosYByTerrain(){
		float y = 0;
		switch(Game.getInstance().myGameStage){
			case 1:	y = 1.8f; break;
			case 2:
			case 3:
			case 4: y = 0.05f; break;
			case 5: y = -4.887f; break;
			case 6: y = -4.96f; break;
			case 7: y = 0.0355f; break;
			case 8: y = 0.026f; break;
			case 9:	y = 0.022f;break;
		}
		return y;
	}
}
