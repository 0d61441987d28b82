/*
 * Bomb shot that stretches, slows to a stop and then explodes, or explodes early when it touches a
 * prop. Awake sets its flight time from the main character's weapon range. FixedUpdate grows the
 * model and pushes it until lifeTime runs out, then spawns a damaging explosion effect. The
 * trigger callbacks damage enemies, hit obstacles and set off props, and the exploded flag allows
 * only one explosion.
 */
using UnityEngine;

public class bombBullet : Bullet {
    private float delaytime;
    private float gettime;
    private bool exploded;

    private void Awake() {

        // Flight time scales with weapon range, so a range of 500 gives 5 seconds.
        lifeTime = MainChar.getInstance().myWeapon.myMaxRange / 100f;
        box = GetComponent<BoxCollider>();
        MainChar.getInstance().PlaySoundEffect("gun05");
        myInited = true;
    }


    private void FixedUpdate() {
        gettime += Time.deltaTime;
        spreadFactor = 0;

        // The y scale grows by 20 per second until it reaches 4, so a y of 1 gets there after 0.15
        // seconds.
        if (gameObject.transform.localScale.y < 4) {
            float tempy = gameObject.transform.localScale.y;
            gameObject.transform.localScale = new Vector3(4, tempy + Time.deltaTime * 20, 4);
        }
        if (lifeTime > 0) {
            lifeTime -= Time.deltaTime;
            // The push is scaled by the remaining lifeTime, so it fades to zero as the bomb comes
            // to rest.
            rigidbody.AddRelativeForce(Vector3.down * lifeTime*0.0073f);
        } else {
            rigidbody.velocity = Vector3.zero;
            // delaytime starts at zero and is only counted down, so the explosion fires on the
            // first step after lifeTime ends.
            delaytime -= Time.deltaTime;
            if (delaytime <= 0 && !exploded) {
                exploded = true;
                // Destroy takes effect at the end of the frame, so the position read on the
                // following lines is still valid.
                Destroy(gameObject);
                GameObject effect = EffectManager.getInstance().createEffectAtPoint("eff-energy-bomb-explode",gameObject.transform.position, 1.3f);
                PropsExplodeEffect ebom = effect.GetComponent<PropsExplodeEffect>();
                ebom.setDamge(0.5f);
                MainChar.getInstance().PlaySoundEffect("gun08");
            }
        }
    }

    void OnTriggerExit(Collider other) {
    }

    void OnTriggerEnter(Collider other) {
        triggerCollision(other);
    }

    void OnTriggerStay(Collider other) {
        triggerCollision(other);
    }

    private void triggerCollision(Collider other) {
        if (!myInited)
            return;

        // This 0.2 second guard is reset to zero after each enemy hit, so OnTriggerStay gives
        // about five hits per second at most.
        if (gettime <= 0.2)
            return;
        if (other.gameObject.tag == "Enemy") {
            Enemy attackEnemy = other.gameObject.GetComponent<Enemy>();
            if (attackEnemy != null && !attackEnemy.getIsDie()) {
				attackEnemy.isdmgCritical=isCritical;
				bool showResult = attackEnemy.getHit (false, myDmg, 2, attacker);
                if (attackEnemy.curHp <= 0)
                    MainChar.getInstance().restoreMyPP();
                GameObject effect = EffectManager.getInstance().createEffectAtPoint(
                        "eff-hit01",
                        gameObject.transform.position, 0.3f);
                effect.transform.Rotate(gameObject.transform.rotation.eulerAngles);
            }
            gettime = 0;
        } else if (other.gameObject.tag == "Obstacle") {
            other.gameObject.SendMessage ("getHit");
        } else if (other.gameObject.tag == "Props" && !exploded) {
            other.gameObject.SendMessage ("getHit",1);
            exploded = true;
            Destroy (gameObject);
            GameObject effect = EffectManager.getInstance ().createEffectAtPoint ("eff-energy-bomb-explode", gameObject.transform.position, 1.3f);
            PropsExplodeEffect ebom = effect.GetComponent<PropsExplodeEffect> ();
            ebom.setDamge(0.5f);
            MainChar.getInstance().PlaySoundEffect("gun08");
        } else if (other.gameObject.tag == "Respawn") {
        }
    }


}
