/*
 * A scatter pellet that grows longer and extends its collider depth on each physics step. It
 * knocks back the enemies it touches and damages living ones, with damage falling as the pellet
 * ages. Obstacles and props receive getHit messages instead.
 */
using UnityEngine;

public class BulletScatter : Bullet {
	private float myMaxTime;

	private void Awake() {
		box = gameObject.GetComponent<BoxCollider>();
		// The starting lifetime is kept as the denominator of the damage falloff.
		myMaxTime = lifeTime;
		MainChar.getInstance().PlaySoundEffect("gun04");
		myInited = true;
	}

	private void FixedUpdate() {
		if (this.gameObject.transform.localScale.y < 3) {
			float temp = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(1, temp+Time.deltaTime*20, 1);
		}
		if (lifeTime > 0) {
			lifeTime -= Time.deltaTime;
			// Collider depth grows by one unit per second of flight.
			box.size = new Vector3(0.2f, 0.2f, box.size.z+Time.deltaTime);
		}else {
			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (!myInited)
			return;
		if (other.gameObject.tag == "Enemy") {
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if (enemy != null) {
				// Knockback sets the enemy's velocity to 1.5 times the pellet's horizontal
				// velocity. This happens even when the enemy is already dead.
				enemy.gameObject.rigidbody.velocity = new Vector3(gameObject.rigidbody.velocity.x*1.5f, 0, gameObject.rigidbody.velocity.z*1.5f);
				if (!enemy.getIsDie()) {
					enemy.isdmgCritical = isCritical;
					// The multiplier is 0.3 plus the remaining share of the lifetime, so it runs
					// from 1.3 at spawn to 0.3 at expiry. Halfway, a myDmg of 10 gives (int)(10 ×
					// 0.8) = 8.
					bool isSucess = enemy.getHit(false, (int)(myDmg*(0.3f+lifeTime/myMaxTime)), 2, attacker);
					if (enemy.curHp <= 0) {
						MainChar.getInstance().restoreMyPP();
					}
					GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-hit01",
					gameObject.transform.position, 0.3f);
					effectObj.transform.Rotate(gameObject.transform.rotation.eulerAngles);
				}
			}
		}else if (other.gameObject.tag == "Obstacle") {
			other.gameObject.SendMessage("getHit");
		}else if (other.gameObject.tag == "Props") {
			other.gameObject.SendMessage("getHit", 1);			
		}
	}
}
