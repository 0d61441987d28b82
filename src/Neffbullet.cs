/*
 * Player bullet held at unit scale whose box collider centre rises 3 units per second along local
 * y until its lifetime ends and it is destroyed.
 */
using UnityEngine;

public class Neffbullet : Bullet {

	void FixedUpdate () {
		if(this.gameObject.transform.localScale.y < 3){
			float deltaX = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(1,1,1);
		}


		if(this.lifeTime > 0){
			this.box.center = new Vector3(this.box.center.x , this.box.center.y + Time.deltaTime*3 ,  this.box.center.z);
			this.lifeTime -= Time.deltaTime;
		} else {
			Destroy(this.gameObject);
		}
	}
}
