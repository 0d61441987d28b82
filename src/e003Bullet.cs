/*
 * Enemy shot that lives 2.5 seconds. On hitting the player, after the base collision handling, it
 * calls crushByOther with a zero vector and zero.
 */
using UnityEngine;

public class e003Bullet : EnemyBullet {

    private void Awake() {
        lifeTime = 2.5f;
        shootEffName = "eff-hit01";
    }

    protected override void onCollisionFuncltion(Collision collision) {
        base.onCollisionFuncltion(collision);
        if (collision.gameObject.tag == "Player") {
            MainChar mc = collision.gameObject.GetComponent<MainChar>();
            mc.crushByOther(Vector3.zero, 0);
        }
    }
}
