/*
 * Sets up a large enemy with three timed attacks: a melee swing in Status 2, a laser driven
 * through myGLaserClass in Status 9, and a rolling charge in Status 10. Each action method sets
 * attackTimer from a clip length. processAttack counts it down each call and fires one-shot events
 * on the frame the timer crosses a fraction of that clip. When it reaches zero, thinking restarts
 * and velocity is cleared. During the roll, CollisionFunction damages the player or other enemies
 * it hits. getHit, forceHit and cancelEffect all switch the laser off before deferring to Enemy.
 */
using UnityEngine;

public class HumongousRolling : Enemy
{
	private float spAttTimer;
	private bool isSpAttReady;
	public  GolemLaser myGLaserClass;
	
	public HumongousRolling( )
	{
	}
	
	public override void init(bool isFadeIn){
		// A myEnemyID already above zero is kept; only an unset ID defaults to 3.
		if(this.myEnemyID<=0)
			this.myEnemyID=3;
		
		radius = 2.5f;
		myHpBarOffset = new Vector3(0,2.75f,0);
		// radius and the HP bar offset are set before base.init and the clip names and thinking
		// times after it, so any value base.init gives those later fields is replaced.
		base.init(isFadeIn);
		
		// process animation
		bulletPath = "eff-bullet_enemy";
		laserPath = "eff-laser";
		melee_animteName="attack01_e001";
		spAttack_animteName = "attack02";
		range_animteName = "e001-a03";
		bulletScale = 10.0f;
		
		minThinkingTime=0.5f;
		maxThinkingTime=0.7f;
	}
	
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	public override void runHitAnimate(bool isKnockBack, int reduceDmg)
	{
		// Status 10 is the roll; skipping the hit animation there keeps incoming hits from
		// interrupting it.
		if(Status==10)	return;
		base.runHitAnimate(isKnockBack, reduceDmg);
	}
	
	protected override void attack2Action(GameObject targetObj)
	{
		myAnim.CrossFade(range_animteName);
		// The extra 1.15 s matches the Status 9 window in processAttack: a 2 s clip gives 3.15,
		// and the window fires when the timer crosses 2*0.95+1.15 = 3.05, about 0.1 s in.
		this.attackTimer = myAnim[range_animteName].length+1.15f;
		haveAction=true;
		// Laser damage is the first mental damage entry scaled by myStatusDmg and truncated; for
		// example 40 * 1.5 gives 60.
		mySpAttDmg = (int)(this.myMentalDmg[0]*myStatusDmg);
		
		myGLaserClass.setDamage(this.mySpAttDmg,true);
		PlaySoundEffect("Enemies09a");
		// Facing stays frozen until enableLaser or SetONRotate clears noRotation.
		noRotation = true;
	}
	
	protected override void spAttackAction(GameObject targetObj)
	{
		myAnim[spAttack_animteName].time = 0.0f;
		myAnim.animation[run_animteName].speed = 4.5f;
		// The 0.5 s wind-up is added to attackTimer. When spAttTimer runs out, attackTimer is back
		// near the clip length, which is when processAttack arms the roll.
		spAttTimer = 0.5f;
		isSpAttReady=false;
		myAnim.CrossFade(run_animteName);
		attackTimer = myAnim[spAttack_animteName].length+spAttTimer;
		
		//Create Effect
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-roll", this.gameObject.transform.position, myAnim[spAttack_animteName].length);
		eff.transform.Rotate(new Vector3(0,this.gameObject.transform.eulerAngles.y,0));
		eff.transform.localScale = transform.localScale;
		eff.transform.parent = transform;
		
		haveAction=true;
		// Roll damage comes from the second physical damage entry; CollisionFunction deals it in
		// full to the player and one tenth of it to other enemies.
		mySpAttDmg = (int)(this.myPhysicalDmg[1]*myStatusDmg);
	}
	
	protected override bool processAttack()
	{
		// Only these three statuses count attackTimer down; in any other status this returns true
		// and changes nothing.
		if(Status==2 ||Status==9 || Status==10)
		{
			// Keeping the previous value lets each window test fire only on the one frame the
			// timer crosses its threshold.
			float oldTimer=attackTimer;
			if(attackTimer>0)	attackTimer-=Time.deltaTime;
			else{
				startThink();
				rigidbody.velocity = Vector3.zero;
			}
			if(Status==2)
			{
				//Check Attack Time
				if(oldTimer>myAnim[melee_animteName].length*0.4f && attackTimer<=myAnim[melee_animteName].length*0.4f)
				{
					// The melee point is when 40% of the clip remains; while myPAttTimer is still
					// cooling down, this returns false.
					if(myPAttTimer<=0){
						myPAttTimer = myPAttFreq;
					}else
						return false;	//cancel time count
				}
			}else
			if(Status==9)
			{
				// The enemy keeps turning toward the target through the laser attack;
				// rotateToTarget only refuses in Status 10.
				rotateToTarget(target);
				
				//Check Attack Time
				if(oldTimer>myAnim[range_animteName].length*0.95f+1.15f && attackTimer<=myAnim[range_animteName].length*0.95f+1.15f)
				{
					// At the crossing, only the cooldown is reset here; the laser damage was
					// passed to myGLaserClass in attack2Action.
					if(myMAttTimer<=0){
						myMAttTimer = myMAttFreq;
						
					
					}else
						return false;	//cancel time count
				}
			}else
			if(Status==10)
			{
				// During the wind-up the run clip is kept playing.
				if(spAttTimer>0){
					spAttTimer -= Time.deltaTime;
					myAnim.CrossFade(run_animteName);
				}else
				if(!isSpAttReady)
				{
					// The roll arms once the wind-up has used up its share of attackTimer, so less
					// than one clip length remains.
					if(attackTimer<myAnim[spAttack_animteName].length)	isSpAttReady = true;
				}						
				else{
					myAnim.CrossFade(run_animteName);
					//Check Attack Time
					if(oldTimer>myAnim[spAttack_animteName].length*0.75f && attackTimer<=myAnim[spAttack_animteName].length*0.75f){
						if(mySAttTimer<=0){
							// The direction is the yaw minus 90 degrees on the horizontal plane:
							// yaw 90 gives (0,0,1) and yaw 0 gives (-1,0,0), which is the
							// transform's local -X axis.
							float x=1.0f*Mathf.Sin((transform.eulerAngles.y-90)*Mathf.Deg2Rad);
							float z=1.0f*Mathf.Cos((transform.eulerAngles.y-90)*Mathf.Deg2Rad);
							Vector3 nDir = new Vector3(x,0,z);
							// The 150000 push is applied once, at the 75% crossing, and then gated
							// by the mySAttFreq cooldown.
							gameObject.rigidbody.AddForce(nDir*150000);
							mySAttTimer = mySAttFreq;
							this.PlaySoundEffect("Enemies03c");
						}else
							return false;
					}
				}
			}
		}
		return true;
	}
	
	protected override void CollisionFunction(Collision collision){
		if(collision.gameObject.tag.CompareTo("Player")==0){
			MainChar mainC = (MainChar)collision.gameObject.GetComponent("MainChar");
			// Touching the player only deals damage while rolling (Status 10).
			if(mainC!=null && Status==10){
				Vector3 dir = collision.gameObject.transform.position - transform.position;
				dir = dir.normalized;			
				// The y component is forced to -1 without renormalising, so (0.6,0,0.8) becomes
				// (0.6,-1,0.8).
				dir = new Vector3(dir.x,-1,dir.z);
				
				// The player is only crushed when getHit reports that the hit landed.
				if(mainC.getHit(dir,mySpAttDmg,false)){
					mainC.crushByOther(dir, 14.0f);
				}
				
				aiTimer = 0;
				
				// The recoil is opposite to dir, so with dir.y at -1 it pushes the enemy back and
				// upward with 40000 force.
				gameObject.rigidbody.AddForce(dir*-40000);
			}
			
		}else if(collision.gameObject.tag.CompareTo("Enemy")==0){
			if(Status==10){
				// Other enemies hit by the roll get knockback enabled and take a tenth of the roll
				// damage, so 120 becomes 12.
				Enemy r = collision.gameObject.GetComponent<Enemy>();
				r.setCanKB(true);
				r.getHit(true, (int)(mySpAttDmg/10.0f), 1, null);
			}
		}
		
	}
	
	/// <summary>
	/// During the laser, rotation is fixed rather than frozen.
	/// </summary>
	private void fixedRoation(){
		fixRotation = true;
		noRotation = false;
	}
	
	protected override void enableLaser(){		
		fixedRoation();
		myGLaserClass.activateLaser(true);
	}
	
	public void SetONRotate(){
		noRotation=false;
	}
	
	/// <summary>
	/// Because getHit, forceHit and cancelEffect call this first, any of them turns the laser off
	/// and refreezes facing.
	/// </summary>
	protected override void disableLaser(){		
		fixRotation = false;
		noRotation = true;
		myGLaserClass.activateLaser(false);
	}
	public override bool getHit(bool willknockBack, int dmg, int attackType, GameObject attacker)
	{
		disableLaser();
		return base.getHit(willknockBack, dmg, attackType, attacker);
	}

	protected override void cancelEffect(){
		disableLaser();
		base.cancelEffect();
	}

	public override bool forceHit(int dmg, int attackType)
	{
		disableLaser();
		return base.forceHit(dmg, attackType);
	}
	
	
	protected override void attack1Action( GameObject targetObj){
		base.attack1Action(targetObj);
		// The bite effect is created only once and then reused; it is reparented to the enemy on
		// every attack.
		if(biteEff==null){
			biteEff = EffectManager.getInstance().createEffectAtPoint("eff-bite", this.transform.position, 1);
			biteEff.transform.eulerAngles= new Vector3(0,this.transform.eulerAngles.y,0);
			biteEff.transform.localScale = this.transform.localScale;
		}
		biteEff.transform.parent = transform;
	}
	
	
	
	protected override void rotateToTarget(GameObject target){
		// While rolling, facing is never adjusted, so the charge keeps its direction.
		if(Status==10)	return;
		base.rotateToTarget(target);
	}

	void Update()
	{	}
}
