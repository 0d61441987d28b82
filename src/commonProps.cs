/*
 * Prop that ignores both collisions and hits, replacing the Props handlers with empty bodies.
 */
using UnityEngine;

public class CommonProps:Props{

	void OnCollisionEnter(Collision collision) {
		
	}

	public override void getHit(int damage){
	}
    
}
