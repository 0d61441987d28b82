/*
 * Base destructible prop driven by HP and legacy animations. getHit subtracts damage, calls the
 * virtual handleDead at zero HP and otherwise plays the hit clip. process counts the current clip
 * down to return to idle, advances the fade and, once myDeleteFlag is set, decrements
 * myDieDuration. Subclasses change clip names in startInit and react to death in handleDead.
 */
using UnityEngine;

public class Props : MyGameObject {
	public int myHP;
	public int myMaxHP;

	public bool myDeleteFlag;
	public float myRadius;
    public float myDieDuration;
	
	protected float myAnimDuration;

	protected string PROPS_ANIM_IDLE = "idle";
	protected string PROPS_ANIM_HIT = "hit";
	protected string PROPS_ANIM_DIE = "die";
	protected string PROPS_ANIM_ATTACK = "attack";
	
	protected string myCurrAnim;
	
	public Collider myCollider;
	
	protected Animation myAnim;
	
	public GameObject myEffectPrefab;
	public GameObject myEffect;
	
	protected float radius;
	
	protected bool myInitFlag= false;

    protected bool enableHit = true;

	// Use this for initialization
	void Start () {
        startInit();
        
		myHP = myMaxHP;
		
		myAnim = (Animation) (GetComponent("Animation"));
		myCurrAnim = PROPS_ANIM_IDLE;
        
		myCollider = GetComponent<Collider> ();
		// myRadius is the larger horizontal half-extent of the collider bounds; extents of 1 and
		// 3, for example, give 3.
		myRadius = Mathf.Max (myCollider.bounds.extents.x, myCollider.bounds.extents.z);
		radius = 4.5f;
			
		base.init();
	}

	protected virtual void startInit(){
		PROPS_ANIM_IDLE = "idle";
		PROPS_ANIM_HIT = "hit";
		PROPS_ANIM_DIE = "die";
		PROPS_ANIM_ATTACK = "attack";
		
		myInitFlag = true;
	}
	
	void OnCollisionEnter(Collision collision) {
        // Impacts slower than a relative speed of 10, or from layer 9, do no damage; any faster
        // impact costs 1 HP, whatever caused it.
        if (collision.gameObject.layer == 9)
        {
            return;
        }
		if(collision.relativeVelocity.magnitude >= 10.0f){
			Vector3 calcVector = collision.gameObject.transform.position-this.transform.position;
			if(collision.gameObject.tag.CompareTo("Enemy")==0){
				Enemy enemyClass = collision.gameObject.GetComponent<Enemy>();
                // Assumes every object tagged Enemy carries an Enemy component.
                if (enemyClass.isKnockBackAttacked || enemyClass.Status == 11 || enemyClass.Status == 12)
                {
					calcVector.y = 0;
					enemyClass.addForceToMe(-calcVector.normalized*120000.0f);
					enemyClass.getHit(true, 1,0, enemyClass.target);
				}
			}else if (collision.gameObject.tag.CompareTo("Player")==0){
				MainChar charClass = collision.gameObject.GetComponent<MainChar>();
				if(charClass.Status == 11 || charClass.Status == 12){
					charClass.crushByOther( -calcVector.normalized, 2000.0f );
				}
			}
			getHit(1);
		}
	}
	
	public virtual void getHit(int damage){
        if (!enableHit)
        {
            return;
        }
		myHP -= damage;
		EffectManager.getInstance().createEffectAtPoint("eff-hit-melee01",this.transform.position, 1.0f);
		
		if(myHP <= 0){
			handleDead();
		}else if(myAnim[PROPS_ANIM_HIT].time == 0.0f || myAnim[PROPS_ANIM_HIT].time >=myAnim[PROPS_ANIM_HIT].length){
			playAnim(PROPS_ANIM_HIT);
		}
	}
	
	public void playAnim(string anim){
		myAnim.Play(anim, PlayMode.StopAll);
		myAnimDuration = myAnim[anim].length;
		myCurrAnim = anim;
	}
	
	public virtual void handleDead(){

	}
	
	public virtual void process(){
		processAnim();
		processFade();
        if (myDeleteFlag)
        {
            myDieDuration -= Time.deltaTime;
        }
	}
	
	public virtual void processAnim(){
		// playAnim sets myAnimDuration from the clip length. When a hit clip runs out, idle is
		// played, which sets the timer again to the idle length, and after that nothing more
		// happens.
		if(myAnimDuration <= 0.0f)return;
		
		myAnimDuration -= Time.deltaTime;
		if(myAnimDuration <=0.0f){
			if(myCurrAnim.CompareTo(PROPS_ANIM_HIT) ==0){
				playAnim(PROPS_ANIM_IDLE);
			}
		}
	}
	
	protected virtual void playIdle(){
        if (!myInitFlag)
        {
            return;
        }
        // Plays the clip at index 0 of the component rather than a named clip.
        myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 0).name);
	}

    public void setDisableCollider()
    {
        Collider[] cols = GetComponents<Collider>();
        foreach (Collider col in cols)
        {
            col.enabled = false;
        }
    }

    public void setEnableCollider()
    {
        Collider[] cols = GetComponents<Collider>();
        foreach (Collider col in cols)
        {
            col.enabled = true;
        }
    }
}
