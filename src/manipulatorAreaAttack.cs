/*
 * Trigger zone that stuns and damages the player once each time it enters the collider. The damage
 * is myDmg scaled by a random factor of 0.7 to 1.3 and truncated.
 */
using UnityEngine;

public class manipulatorAreaAttack : MonoBehaviour {
	private SphereCollider sphere;
	public int myDmg = 20;
	private float radius =1.6f;

	void Start () {
		sphere = GetComponent<SphereCollider>();
	}
	void OnTriggerEnter(Collider other) {
		Debug.Log("yetstst");
		triggerCollision(other);
	}
	
	
	private void triggerCollision(Collider other)
	{		
		//碰撞到玩家
		if(other.gameObject.tag == "Player")
		{
			MainChar mainCharPtr = other.GetComponent<MainChar>();
			// The stun is added before the hit, so it applies whatever getHit returns.
			mainCharPtr.addStatus(StatusRes.STATUS_STUN);			
			Random.seed = (int)System.DateTime.Now.Ticks;
			// e.g. myDmg 20 with factor 1.15 gives 23.
			int attackDmg =(int)(myDmg*Random.Range(0.7f,1.3f));
			mainCharPtr.getHit(Vector3.zero,attackDmg,false);
		}
	}
}
