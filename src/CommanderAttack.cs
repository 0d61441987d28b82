/*
 * When a trigger collider touches an object tagged Player, deals SpMyDmg scaled by a random 0.7 to
 * 1.3, e.g. 150 gives 105 to 195.
 */
using UnityEngine;

using System;

public class CommanderAttack : MonoBehaviour {

	private BoxCollider box;
	private float radius = 1.6f;
	public int SpMyDmg = 150;

	void Start () {
		box = (BoxCollider)GetComponent(typeof(BoxCollider));
	}

	void OnTriggerEnter (Collider other) {
		triggerCollision(other);
	}

	void triggerCollision(Collider other){
		if (other.gameObject.tag == "Player") {
			MainChar pCharScript = other.GetComponent<MainChar>();
				UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
				int dmg = (int)(SpMyDmg * UnityEngine.Random.Range(0.7f,1.3f));
				pCharScript.getHit(Vector3.zero, dmg, false);
		}
	}

}
