/*
 * Crystal obstacle that breaks after four hits. Each hit plays a hit clip, a sound and an effect;
 * the last one plays the explode clip and marks the crystal dead. ObstacleManager.process then
 * sends KillSelfEvent to a dead crystal, which records its drop in MainCharStat, unregisters it
 * and destroys the object. A crystal whose drop is already recorded starts out dead.
 */
using UnityEngine;

public class CrystalObstacle : Obstacle {
	protected Animation myAnim;
    protected CapsuleCollider capCollider;
    public Renderer myRender;
    
    public int myDropItemID;
    public int myDropItemStage;

    protected bool isCalled=false;

    protected string idleAnimName = "idle";
    protected string hitAnimName = "hit_props09";
    protected string dieAnimName = "explode_props09";

	// Use this for initialization
	void Start () {
        StartEvent();
        myRenderer = new Renderer[1];
        myRenderer[0] = myRender;
		init();
        
        // A crystal already recorded as dropped is marked dead at once, so hits are ignored, and
        // listeners for ObjectDestoryEvent are told; DontRequireReceiver keeps the send from
        // raising an error when nobody listens.
        if (MainCharStat.getInstance().checkDropItem(myDropItemStage, myDropItemID))
        {
            isDie = true;
            gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
        }
	}
	
    protected override void StartEvent()
    {
        capCollider = transform.GetComponent<CapsuleCollider>();
        if (capCollider)
        {
            myRadius = capCollider.radius * transform.localScale.x;
        }
        else
        {
            myRadius = 1;
        }
        myAnim = (Animation)gameObject.GetComponent("Animation");
        // Replaces the base myHitCount of 2, so getHit kills the crystal on the fourth call.
        myHitCount = 4;
        runIdle();
    }
	

	protected void runIdle(){
        if (isDie)
        {
            return;
        }
		myAnim.CrossFade(idleAnimName);
    }
	
	protected void runHit(){
        if (isDie)
        {
            return;
        }
        myAnim.Stop();
        myAnim.Play(hitAnimName, PlayMode.StopAll);

        SoundManager.getInstance().PlaySoundEffect("BG_Props02", transform.position);
        EffectManager.getInstance().createEffectAtPoint("eff-crystal-hit", transform.position, 1.0f);
	}

    protected virtual void runDie()
    {
		isDie = true;
		myAnim.CrossFade (dieAnimName);
		
        SoundManager.getInstance().PlaySoundEffect("BG_Props04", transform.position);
        EffectManager.getInstance().createEffectAtPoint("eff-crystal-explode", transform.position, 1.0f);
	}
	
	public override void getHit(){
		// A dead crystal ignores further hits, so runDie plays only once.
		if(isDie)return;
		
		myHitCount--;
		if(myHitCount<= 0){
            isDie = true;
            runDie();
        }
        else
        {
            runHit();	
        }
	}

	protected virtual void handleDie(){
		capCollider.enabled = false;
		startFade();
	}
	
	protected override void fadeOutEvent(){
		base.fadeOutEvent();
		killSelf = true;
	} 

	void FixedUpdate () {
		processFade();
	}
	
    protected override void KillSelfEvent()
    {
        // isCalled turns repeat calls into no-ops, since Destroy only removes the object after the
        // current frame.
        if (isCalled)
        {
            return;
        }
        MainCharStat.getInstance().SetDropItem(myDropItemStage, myDropItemID);
        ObstacleManager.getInstance().removeObstancle(gameObject);

		gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);

        isCalled = true;
    }
}
