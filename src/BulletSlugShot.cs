/*
 * Player slug round that is held at unit scale, counts its lifetime down each physics step, and is
 * destroyed when the lifetime runs out or on its first collision. A hit on an Enemy pushes its
 * rigidbody. If that enemy is still alive, the slug also deals damage and restores the player's PP
 * on a kill. An Obstacle only receives a getHit message.
 */
using UnityEngine;

public class BulletSlugShot : Bullet {

	void FixedUpdate () {
		this.spreadFactor = 0;
		// A scale below 3 on y is snapped back to unit size, while larger scales are left as they
		// were set.
		if(this.gameObject.transform.localScale.y < 3){
			float deltaX = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(1,1,1);
		}

		if(this.lifeTime > 0){
			this.lifeTime -= Time.deltaTime;
		} else {
			Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {

		if(collision.gameObject.tag == "Enemy"){
			Enemy en = collision.gameObject.GetComponent<Enemy>();
			if(en != null){
				// The force source sits one unit behind the slug, so enemies are pushed along
				// the shot direction, even ones already dead.
				en.gameObject.rigidbody.AddExplosionForce(100000 , this.transform.position - this.transform.forward*1.0f , 20);
				if(!en.getIsDie()){
					en.isdmgCritical = this.isCritical;
					
					bool isHurt = en.getHit(false , myDmg , 2 , attacker);
					en.runHurtAnimate();

					if (en.curHp <= 0){
						MainChar.getInstance().restoreMyPP();
					}
				}
			}
		} else if(collision.gameObject.tag == "Obstacle"){
			collision.gameObject.SendMessage("getHit");
		}

		// The hit effect and the destroy below run for every tag, so the slug never survives a
		// collision.
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-hit01" , this.gameObject.transform.position , 0.3f);
		eff.transform.Rotate(this.gameObject.transform.rotation.eulerAngles);

		Destroy(this.gameObject);
	}
}
