/*
 * A beam that lasts up to three seconds and damages enemies repeatedly while they stay inside its
 * trigger. It also forwards getHit messages to obstacles and props. On every fixed step it calls
 * the main character's attack. Unless BBLaserIsShort is set, it also locks the character's
 * rotation and movement. Movement is restored when the beam times out or when checkisGetHit
 * becomes true, and the beam then destroys itself.
 */
using UnityEngine;

public class BulletBigLaser : Bullet {
	public float timer;
	public float maxShortTime;

	private void Awake() {
		lifeTime = MainChar.getInstance().myWeapon.myMaxRange / 100f;
		box = gameObject.GetComponent<BoxCollider>();
		gameObject.transform.eulerAngles = new Vector3(0, MainChar.getInstance().gameObject.transform.eulerAngles.y, 90);
		// Starting timer at 1 enables the collider at once. OnTriggerStay resets timer to 0, which
		// disables the box for about 0.2 s and so spaces out the damage ticks.
		timer = 1;
		maxShortTime = 3;
		myDmg = MainChar.getInstance().calRangeDmg(this);
		MainChar.getInstance().PlaySoundEffect("gun06");
		MainChar.getInstance().PlaySoundEffect("gun06c");
		myInited = true;
	}

	private void FixedUpdate() {
		timer += Time.deltaTime;
		if (timer < 0.2f) {
			box.enabled = false;
		}else 
			box.enabled = true;
		maxShortTime -= Time.deltaTime;
		MainChar.getInstance().attack();
		if (!MainChar.getInstance().BBLaserIsShort) {
			MainChar.getInstance().isEnalbeRotate = false;
			MainChar.getInstance().setDisenableMove();
		}else
			MainChar.getInstance().isEnalbeRotate = true;
		if (maxShortTime < 0 || MainChar.getInstance().checkisGetHit) {
			MainChar.getInstance().setEnableMove();
			Destroy(gameObject);
		}
	}
	
	private void OnTriggerExit(Collider other) {

	}

	private void OnTriggerEnter(Collider other) {

	}
	
	private void OnCollisionEnter(Collision collision) {

	}

	private void OnTriggerStay(Collider other) {
		triggerCollision(other);
		timer = 0;
	}
	
	private void triggerCollision(Collider other) {
		if (!myInited)
			return;
		if (other.gameObject.tag == "Enemy") {
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			if (enemy != null && !enemy.getIsDie()) {
				enemy.isdmgCritical = isCritical;
				// Each tick scales damage randomly by 0.75 to 1.35, and the cast truncates. For
				// example, a myDmg of 10 times 1.23 gives 12.
				float percent = Random.Range(0.75f, 1.35f);
				int finalDmg = (int)(myDmg*percent);
				bool isSucess = enemy.getHit(false, finalDmg , 2, attacker);
				if (enemy.curHp <= 0) {
					MainChar.getInstance().restoreMyPP();
				}
			}
		}else if (other.gameObject.tag == "Obstacle") {
			other.gameObject.SendMessage("getHit");
		}else if (other.gameObject.tag == "Props") {
			// Props get getHit with an argument of 1, while obstacles get no argument.
			other.gameObject.SendMessage("getHit", 1);			
		}
	}
}
