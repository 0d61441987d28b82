/*
 * Damages the player on trigger contact while enableAttack is set. Players in statuses 3, 11 or 12
 * are skipped. The hit adds status 5 unless status 3 is active on MainCharStat, and spawns a hit
 * effect.
 */
using UnityEngine;

public class GolemShield : MonoBehaviour
{
		// val
		public bool enableAttack;
		public int myDmg;

		// func
		void OnTriggerEnter (Collider other)
		{
				if(!enableAttack){
						return;
				}
				if (other.gameObject.tag == "Player") {
						MainChar temp = other.gameObject.GetComponent<MainChar> ();
						if (temp.Status == 3 || temp.Status == 11 || temp.Status == 12) { // hit, ko, fall
								return;
						}
						Vector3 dir = other.gameObject.transform.position - transform.position;
						temp.getHit (Vector3.zero, myDmg, false);
						if (!MainCharStat.getInstance ().myStatusManager.isStatusActivate (3)) {
								temp.addStatus (5);
						}
						// hit effect
						Vector3 hitPos = other.gameObject.transform.position + new Vector3 (0, 1.5f, 0);
						EffectManager.getInstance ().createEffectAtPoint ("eff-hit-melee01", hitPos, 0.5f);
				}
		}
}
