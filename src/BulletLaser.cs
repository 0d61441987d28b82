/*
 * A laser bolt that stretches along its Y scale toward 4 while its inherited lifetime counts down.
 * On any collision it runs the base hit handling, spawns an explosion effect whose damage factor
 * is 0.5, and destroys itself.
 */
using UnityEngine;

public class BulletLaser : Bullet {
	private void FixedUpdate() {
		spreadFactor = 0;
		if (this.gameObject.transform.localScale.y < 4) {
			float temp = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(4, temp+Time.deltaTime*20, 4);
		}
		if (lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		}else {
			Destroy(gameObject);
		}
	}
	
	private void OnCollisionEnter(Collision collision) {

		onCollisionEvent(collision);
		GameObject expo =  EffectManager.getInstance().createEffectAtPoint("eff-explode01", gameObject.transform.position, 1.3f);
		PropsExplodeEffect expoDmg = expo.GetComponent<PropsExplodeEffect>();
		expoDmg.setDamge(0.5f);
		Destroy(gameObject);
	}
}
