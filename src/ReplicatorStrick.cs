using UnityEngine;

/// <summary>
/// When a player enters the mine's trigger, it plays a sound and an explosion, deals 70 to 130% of
/// myDmg, pushes the player by distance, and destroys itself.
/// </summary>
public class ReplicatorStrick : MonoBehaviour {
	BoxCollider box;
	public int myDmg = 40;
	float radius=1.6f;
	private void Start () {
		box = GetComponent<BoxCollider>();
	}
	
	private void OnTriggerEnter(Collider other) {
		triggerCollision(other);
	}
	
	private void triggerCollision(Collider other) {
		if(other.gameObject.tag=="Player"){
			SoundManager.getInstance().PlaySoundEffect("Enemies09c",gameObject.transform.position);
			
			GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-e014-a01-explode", gameObject.transform.position,1.3f);
			
			//deal Damage by distance
			MainChar m = other.GetComponent<MainChar>();
			Vector3 playerPos = m.gameObject.transform.position;
			// Taking the player's height makes the distance purely horizontal.
			Vector3 mPos = new Vector3(transform.position.x, playerPos.y, transform.position.z);
			Vector3 myCalDir = playerPos - mPos;
			
			float currentDistance = Vector3.Distance(mPos,playerPos);
			
			Random.seed= (int)System.DateTime.Now.Ticks;
			// With myDmg 40, damage ranges from 28 to 52.
			int reducedDmg = (int)(myDmg*Random.Range(0.7f,1.3f));
			// The push needs both a landed hit and the player being within the radius.
			if(m.getHit(Vector3.zero ,reducedDmg, false) && radius - currentDistance >= 0)
			{
				// Push is 20 at the centre falling to 0 at radius 1.6; e.g. 0.8 away gives 10.
				// Beyond 1.6 there is no push.
				m.crushByOther(myCalDir.normalized,(20.0f*(radius-currentDistance))/radius);
			}
			// The mine is destroyed on any player contact, whether or not the hit landed.
			Object.Destroy(gameObject);
			
			
			
			
		}
	}
}
