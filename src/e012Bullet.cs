/*
 * Enemy shot that stays where it is placed, because its empty fixedUpdateFunction replaces the
 * base movement. It is destroyed on any contact except with enemies.
 */
using UnityEngine;

public class e012Bullet : EnemyBullet {

    protected float Thisradius = 3.5f;

    private void Awake() {
        lifeTime = 2.5f;
        shootEffName = "eff-hit01";
    }

    protected override void fixedUpdateFunction() {
    }


    protected override void onCollisionFuncltion(Collision collision) {
        if (collision.gameObject.tag == "Enemy") {
            // The bullet survives contact with enemies.
            return;
        }
        if (collision.gameObject.tag == "Player") {
            MainChar mc = collision.gameObject.GetComponent<MainChar>();
            // No hit, knockback or effect happens while the player's Status is 4, 11 or 12.
            if (mc != null && mc.Status != 4 && mc.Status != 11 && mc.Status != 12) {
                
                bool status = mc.getHit(Vector3.zero, myDmg, isMental); 
                
                Vector3 myCharpos = collision.gameObject.transform.position;
                Vector3 mypos = new Vector3(transform.position.x, myCharpos.y, transform.position.z);
                float distance = Vector3.Distance(mypos, myCharpos);

                // Knockback falls off linearly over the 3.5 radius on the ground plane: at
                // distance 1 the force is 20 × 2.5 / 3.5 ≈ 14.3. It is applied only when getHit
                // returned true.
                if (Thisradius - distance >= 0 && status) {
                    Vector3 dircetion = myCharpos - mypos;
                    mc.crushByOther(dircetion.normalized, 20 * (Thisradius - distance) / Thisradius);
                }

                Vector3 effRotation = gameObject.transform.rotation.eulerAngles;
                GameObject effect = EffectManager.getInstance().createEffectAtPoint(
                    shootEffName,
                    gameObject.transform.position, 0.8f);
                // The hit effect is turned 180 degrees in yaw so that it faces back along the
                // shot.
                effect.transform.eulerAngles = new Vector3(effRotation.x, effRotation.y + 180, effRotation.z);
                effect.transform.localScale = new Vector3(bulletScale, bulletScale, bulletScale);
            }
        }
        Destroy(gameObject);

    }

}
