/*
 * Rocket shot that flies out and back along the world x axis and explodes at the end of its flight
 * or on any collision. Awake sets a random speed factor and a lifeTime based on weapon range.
 * FixedUpdate moves the rocket and keeps the main character's rotate flag matched to
 * BBLaserIsShort. FixedUpdate and the collision path can each call rocketBulletFire, once per
 * rocket, while the main character's enablefire012Gun counter is between 1 and 4.
 */
using UnityEngine;

public class rocketBullet : Bullet {
    private float GetAHalfLeftTime;
    private float chance;
    private int randamForce;
    private bool myenableAttack = true;
    
    void Awake() {
        randamForce = (int)MainChar.getInstance().RocketBullet;
        chance = UnityEngine.Random.Range(0.8f, 1.2f);
        // chance, drawn from 0.8 to 1.2, scales both lifeTime and speed: a range of 300 with
        // chance 1.1 gives 3.3 seconds, with the turn back at 1.65.
        lifeTime = MainChar.getInstance().myWeapon.myMaxRange / 100f*chance;
        box = GetComponent<BoxCollider>();
        GetAHalfLeftTime = lifeTime / 2;
        MainChar.getInstance().PlaySoundEffect("gun01a");
        myInited = true;
    }

  

    private void FixedUpdate() {
        if(!MainChar.getInstance().BBLaserIsShort)
            MainChar.getInstance().isEnalbeRotate = false;
        else
        {
            MainChar.getInstance().isEnalbeRotate = true;
        }
        spreadFactor = 0;
        // myenableAttack limits this follow-up fire to one per rocket, and this path does not
        // advance the counter.
        if (myenableAttack&&MainChar.getInstance().enablefire012Gun < 5 && MainChar.getInstance().enablefire012Gun > 0) {
            MainChar.getInstance().setDisenableMove();
            MainChar.getInstance().rocketBulletFire();
            myenableAttack = false;
        }

        if (gameObject.transform.localScale.y < 4) {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
        // Subtracting Vector3.left moves the rocket toward +x for the first half of lifeTime, and
        // the second half brings it back toward −x, at randamForce × chance units per second.
        if (lifeTime > GetAHalfLeftTime) {
            gameObject.transform.position -= Vector3.left * randamForce * Time.deltaTime * chance;
            lifeTime -= Time.deltaTime;
        } else if (lifeTime > 0) {
            gameObject.transform.position += Vector3.left * randamForce * Time.deltaTime*chance;
            lifeTime -= Time.deltaTime;
        } else {
            rigidbody.velocity = Vector3.zero;
            GameObject effect = EffectManager.getInstance().createEffectAtPoint("eff-energy-rocket-explode-2", gameObject.transform.position, 1.3f);
            PropsExplodeEffect ebom = effect.GetComponent<PropsExplodeEffect>();
            ebom.setDamge(0.5f);
            MainChar.getInstance().PlaySoundEffect("gun07");
            Destroy(gameObject);
        }
    }



	void OnCollisionEnter(Collision collision) {
		{

			if (!myInited)
				return;

			onCollisionEvent(collision);
        
            
			GameObject effect = EffectManager.getInstance().createEffectAtPoint("eff-energy-rocket-explode-2",  gameObject.transform.position, 1.3f);
			PropsExplodeEffect ebom = effect.GetComponent<PropsExplodeEffect>();
			ebom.setDamge(0.5f);

			MainChar.getInstance().PlaySoundEffect("gun07");
			
			Destroy(gameObject);
		}
	}

    private void onCollisionEvent(Collision collision) {
        // The reset runs first, so a counter of 4 becomes 0 and the fire branch below is skipped
        // on the same collision.
        if (MainChar.getInstance().enablefire012Gun >= 4) {
            MainChar.getInstance().Gun012IsFire = false;
            MainChar.getInstance().enablefire012Gun = 0;
            MainChar.getInstance().setEnableMove();
        }

        if(myenableAttack&& MainChar.getInstance().enablefire012Gun < 5 && MainChar.getInstance().enablefire012Gun > 0)
        {
            MainChar.getInstance().setDisenableMove();
            MainChar.getInstance().rocketBulletFire();
            MainChar.getInstance().enablefire012Gun++;
            myenableAttack = false;
        }
        if (collision.gameObject.tag == "Enemy") {
            Enemy attackEnemy = collision.gameObject.GetComponent<Enemy>();
            if (attackEnemy != null && !attackEnemy.getIsDie()) {
                // Only the critical flag is set on enemies here; the explosion effect spawned in
                // OnCollisionEnter is given setDamge(0.5f).
                attackEnemy.isdmgCritical = isCritical;
            }
        }else if (collision.gameObject.tag == "Obstacle") {
            collision.gameObject.SendMessage ("getHit");
        }

    }

  
}
