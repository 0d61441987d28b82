/*
 * A projectile that destroys itself once its lifetime runs out, or on its first collision while
 * needCollision is true. The lifetime comes from the main character's weapon range. On impact with
 * an enemy it deals damage through getHit, and it sends a getHit message to obstacles. It spawns a
 * hit effect at its position on every impact. Until setAttacker runs, myDmg keeps its default of
 * 3, so callers should call it right after spawning.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public int myKBPwr;
	protected int myDmg = 3;
	protected GameObject attacker;
	protected float lifeTime = 0.8f;
	public bool isCritical;
	protected BoxCollider box;
	protected bool myInited;
	public float spreadFactor = 2f;
	public bool needCollision = true;

	private void Awake() {
		// The range is divided by 100 to give seconds, so a range of 80 gives 0.8 s before
		// FixedUpdate destroys the bullet.
		lifeTime = MainChar.getInstance().myWeapon.myMaxRange / 100f;
		box = gameObject.GetComponent<BoxCollider>();
		MainChar.getInstance().PlaySoundEffect("gun03");
		myInited = true;
	}

	private void OnCollisionEnter(Collision collision) {
		if (!myInited)
			return;
		if (needCollision) {
			onCollisionEvent(collision);
			Destroy(gameObject);
		}
	}
	
	protected virtual void onCollisionEvent(Collision collision) {
		if (!myInited)
			return;
		if (collision.gameObject.tag == "Enemy") {
			Enemy enemy = collision.gameObject.GetComponent<Enemy>();
			if (enemy != null && !enemy.getIsDie()) {
				int dmg = myDmg;
				if (enemy.Status == 11 || enemy.Status == 12) {
					// Integer division rounds down, so a damage of 3 becomes 1 and 7 becomes 3
					// against enemies in status 11 or 12.
					dmg = myDmg/2;
				}
				enemy.isdmgCritical = isCritical;
				bool isSucess = enemy.getHit(false, dmg, 2, attacker);
				// Only a hit that brings HP to zero or below restores PP; every hit applies the
				// poison or stun statuses.
				if (enemy.curHp <= 0) {
					MainChar.getInstance().restoreMyPP();
				}
				if (MainChar.getInstance().myCharStat.isPosionAttack()) {
					enemy.addStatus(6);
				}
				if (MainChar.getInstance().myCharStat.isStunAttack()) {
					enemy.addStatus(5);
				}
			}
		}else if (collision.gameObject.tag == "Obstacle") {
			collision.gameObject.SendMessage("getHit");
		}
		// The effect is created for every collision, including objects that are neither enemies
		// nor obstacles.
		GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-hit01",
			gameObject.transform.position, 0.3f);
		effectObj.transform.Rotate(gameObject.transform.rotation.eulerAngles);
	}

	public virtual void setAttacker(GameObject obj) {
		attacker = obj;
		// This overwrites the default damage, so it must run before the bullet first collides.
		myDmg = MainChar.getInstance().calRangeDmg(this);
	}
	
	private void FixedUpdate() {
		// In FixedUpdate, Time.deltaTime returns the fixed step, so the countdown advances once
		// per physics step.
		if (lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		}else {
			Destroy(gameObject);
		}
	}
}
