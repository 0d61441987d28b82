/*
 * Golem laser switched by activateLaser: on enables the collider and renderer with a 1.1 second
 * lifetime, and off hides both and zeroes the lifetime.
 */
using UnityEngine;

public class GolemLaser : Laser {

	private MeshRenderer myRender;
	
	void Awake(){
		Debug.Log("!!!!!!!!!!");
		laserLength = 16;
		box = this.GetComponent<BoxCollider>();
		myRender = GetComponent<MeshRenderer>();
	}

	public void activateLaser(bool flag){
		enableLaser = flag;
		this.gameObject.collider.enabled = flag;
		if(flag != false){
			lifeTime = 1.1f;
		}else{
			lifeTime = 0;
		}
		myRender.enabled = flag;
	}
	
	void FixedUpdate(){
	
	}
}
