/*
 * Takes a hit whenever something with a rigidbody strikes it while moving faster than 10 units per
 * second.
 */
using UnityEngine;

public class ObstacleSnow : Obstacle
{
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.rigidbody == null){
			return;
		}
		if(collision.gameObject.rigidbody.velocity.magnitude > 10.0f){
            getHit();
        }
    }
}
