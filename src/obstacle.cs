/*
 * Base breakable obstacle. Each getHit uses up one of myHitCount hits and spawns a hit effect; the
 * last one starts a fade and sets killSelf. FixedUpdate then unregisters and destroys the object
 * once the fade duration is used up. Fast collisions with a player or an enemy in certain states
 * push that body and count as a hit.
 */
using UnityEngine;

public class Obstacle : MyGameObject {
	public bool killSelf;

	public float myRadius;
    protected bool isDie = false;

	public int myHitCount=2;

	// Use this for initialization
	void Start () {
		init();
	}
	
	public bool getIsDie(){
		return isDie;
	}

	protected virtual void StartEvent()
    {
        CapsuleCollider capCollider = transform.GetComponent<CapsuleCollider>();
        if (capCollider)
        {
            myRadius = capCollider.radius * transform.localScale.x;
        }
        else
        {
            myRadius = 1;
        }
	}
	
	public virtual void getHit(){
		// Hits during a fade are ignored, so the count cannot drop any further.
		if(myFadeFlag)return;
		myHitCount--;
		
        EffectManager.getInstance().createEffectAtPoint("eff-rock-hit", transform.position, 1.0f);
		if(myHitCount <=0){
			startFade();
			killSelf = true;	
		}
	}

	void FixedUpdate(){
		if(myFadeDuration <= 0.0f && killSelf){
			ObstacleManager.getInstance().removeObstancle(gameObject);
			Destroy(this.gameObject);
		}
	}


	public virtual void process(){
		processFade();
	}

	void OnCollisionEnter(Collision collision) {
        // Collisions with objects on layer 9 are ignored.
        if (collision.gameObject.layer == 9)
        {
            return;
        }
		// Only impacts with a relative speed of at least 10 count. calcVector points from the
		// obstacle to the other body; the player is pushed along its negation, and an enemy along
		// it with the vertical part removed.
		if(collision.relativeVelocity.magnitude >= 10.0f){
			Vector3 calcVector = collision.gameObject.transform.position-this.transform.position;
			MainChar charClass = collision.gameObject.GetComponent<MainChar>();
			Enemy enemyClass = collision.gameObject.GetComponent<Enemy>();
			if(charClass){
                if (charClass.Status == 11 || charClass.Status == 12)
                {
					charClass.crushByOther( -calcVector.normalized, 2000.0f );
					getHit();
				}
			}
			
			if(enemyClass){
                if (enemyClass.isKnockBackAttacked || enemyClass.Status == 11 || enemyClass.Status == 12)
                {
					Vector3 tempCalc = new Vector3(calcVector.normalized.x,calcVector.normalized.y,calcVector.normalized.z);
					tempCalc.y = 0;
					enemyClass.addForceToMe(tempCalc*20000.0f);
					enemyClass.getHit(true, 1,0, enemyClass.target);
					getHit();
				}
			}
		}
	}

    protected virtual void KillSelfEvent()
    {
        
    }
}
