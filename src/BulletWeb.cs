/*
 * Enemy web shot that lives 2.5 seconds. It ignores Enemy-tagged objects without being destroyed,
 * and any other collision destroys it. The web status and the hit effect are applied only when the
 * target's getHit reports a hit.
 */
using UnityEngine;

public class BulletWeb : EnemyBullet
{
	void Awake()
	{
		lifeTime = 2.5f;
		shootEffName = "eff-hit01";
		myStatusType = (int)BulletKnockBackType.CC_ATTACK_WEB;
	}
	
	protected override void onCollisionFuncltion (Collision collision)
	{
		bool localflag = false;
		
		if(collision.gameObject.tag == "Enemy")
		{
			return;
		}
		
		MainChar localmainChar = collision.gameObject.GetComponent<MainChar>();
		
		if(localmainChar != null){
			localflag = localmainChar.getHit(Vector3.zero  , myDmg , isMental);
			
			if(localflag){
				localmainChar.addStatus(myStatusType);
			}
		}
		
		if(localflag){
			Vector3 localVector3 = this.gameObject.transform.rotation.eulerAngles;
			GameObject effectObj = EffectManager.getInstance().createEffectAtPoint(shootEffName , this.gameObject.transform.position , 0.8f);
			effectObj.transform.eulerAngles = new Vector3(localVector3.x, localVector3.y + 180 , localVector3.z);
			effectObj.transform.localScale = new Vector3(bulletScale , bulletScale , bulletScale);
		}
		
		Destroy(this.gameObject);
	}
}
