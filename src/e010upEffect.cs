/*
 * On entry, a player who is not blown away or getting up is shoved horizontally away from the
 * centre with strength 10.
 */
using UnityEngine;

public class e010upEffect : MonoBehaviour {

	void OnTriggerEnter(Collider collision){
		if(collision.gameObject.tag.CompareTo("Player") == 0){
			MainChar mainChar = collision.gameObject.GetComponent<MainChar>();
			if(mainChar.Status== Actor.STATUS_BLOW||mainChar.Status== Actor.STATUS_AWAKING)return;
			Vector3 dist = mainChar.gameObject.transform.position- transform.position;
			dist.y =0;
			mainChar.crushByOther(dist.normalized,10);
		}
	}
}
