using UnityEngine;

public class Lapper : Enemy {
	private float spAttTimer;
	private bool  isSpAttReady;
	private string spAttack1_animteName;
	private string spAttack2_animteName;
	private float accHurtTimer;
	private float playSound;
	private int accDmg;
	private bool isEmittHeal;
	private GameObject cloneEffObj;
	
	private float healpoint;
	/// <summary>
	/// A fraction of maxHp per heal tick: 2.5/1000 = 0.0025, so maxHp 2000 heals 5 HP per tick.
	/// </summary>
	private float healPointPerTime = 2.5f/1000.0f;
	
	public Lapper( )
	{
	}
	
	/// <summary>
	/// Sets up an enemy whose special attack is self-healing. spAttackAction starts a wind-up clip,
	/// then processAttack in Status 10 loops a second clip, spawns a heal effect and restores 0.25%
	/// of maxHp every 0.25 s until HP is full. getHit is replaced entirely. While healing, damage
	/// is accumulated, and only when it reaches 10% of maxHp inside a 4 s window is the heal broken
	/// off with a hit animation; addForceToMe uses the same threshold for knockback. timerControl
	/// clears the accumulated damage when that window lapses.
	/// </summary>
	public override void init(bool isFadeIn){
		if(this.myEnemyID<=0)
			this.myEnemyID=5;
		
		radius = 2.3f;
		myHpBarOffset = new Vector3(0,2.5f,0);
		base.init(isFadeIn);
		
		spAttack1_animteName = "attack02-start";
		spAttack2_animteName = "attack02-loop";
		melee_animteName="attack01_e002";
		
		minThinkingTime=0.2f;
		maxThinkingTime=0.7f;
		targetLoseTime = 6.0f;
		
		// The run clip plays at 5x speed.
		myAnim.animation[run_animteName].speed = 5.0f;
	}
	
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	protected override void spAttackAction(GameObject targetObj)
	{
		target = targetObj;
		// At full HP there is nothing to heal: with a target the enemy switches to Status 2,
		// otherwise to Status 0.
		if(this.curHp>=this.maxHp){
			if(target)	changeAIStatus(2);
			else 		changeAIStatus(0);
			return;
		}
		
		
		myAnim.animation[spAttack1_animteName].time = 0.0f;
		healpoint = 0.0f;
		// The loop starts after 80% of the start clip.
		this.spAttTimer = myAnim.animation[spAttack1_animteName].length*0.8f;
		isSpAttReady=false;
		myAnim.CrossFade(spAttack1_animteName);
		attackTimer = 999+(myAnim.animation[spAttack1_animteName].length);
		// The 999 s timer keeps the heal from ending by time; it ends when HP is full or when
		// getHit zeroes attackTimer after heavy damage. Melee hit effects are blocked while it
		// runs.
		haveAction=true;
		//Effect
		myIsBlockMeleeEffect = true;
	}
	
	protected override void handleDie()
	{
		base.handleDie();
	}
	
	public override bool getHit(bool willknockBack, int dmg, int attackType, GameObject attacker)
	{
		// This checks status 10 in myStatusManager, not the AI Status; while that status is
		// active, every hit is ignored.
		if(this.myStatusManager.isStatusActivate(10)){
			return false;
		}
		
		if(this.isDie || myFadeFlag)
			return false;
		
		bool isKB = willknockBack;
		float defMult = 1.0f;
		// In Status 11 and 12 knockback is cancelled.
		if(Status==11 || Status==12)
		{
			defMult = 0.5f;
			isKB = false;
		}
		int reduceDamage = (int)(dmg*defMult);
		float  defType = 0;
		// attackType 1 is resisted by myPResist and any other type by myMResist, each scaled by
		// myStatusDef.
		if(attackType==1)	defType = myPResist*myStatusDef;
		else				defType = myMResist*myStatusDef;
		
		reduceDamage = this.finalCalculatedDamage(dmg,defType);
		
		setTarget(attacker);
		willAggress = true;
		// With maxHp 1000, hits of 40 and 50 total 90 and only refresh the 4 s window; a further
		// 20 brings it to 110, which reaches 100 and interrupts the heal.
		if(Status==10){
			accDmg+=reduceDamage;
			if(accDmg<maxHp*0.1f){
				accHurtTimer=4.0f;
			}else{
				myIsBlockMeleeEffect = false;
				runHitAnimate(isKB, reduceDamage);
				if(cloneEffObj!=null){
					EffectManager.getInstance().removeEff(cloneEffObj);
					cloneEffObj = null;
					isEmittHeal = false;
				}
				// Zeroing both timers makes the next processAttack call startThink, which ends the
				// heal.
				aiTimer = 0;attackTimer = 0;
			}
			
		}else{
			// Outside the heal, attackType 0 still deals damage but plays no hit animation.
			if(attackType != 0)
			{
				runHitAnimate(isKB, reduceDamage);
			}
		}
		
		this.getDmg = reduceDamage;
		// HP drops on every accepted hit, including hits that do not interrupt the heal.
		this.curHp-=reduceDamage;
		this.setGetDmg(1.0f,reduceDamage);
		dmgPhase = 3.0f;
		updateHPBar();
		
		// Damage text and the combo count are still produced after handleDie.
		if(curHp<=0)	handleDie();

		EffectManager.getInstance().createDamageText(this.myHPBar.gameObject.transform.position+new Vector3(0,0,0),reduceDamage, gameObject, isdmgCritical,myHitColor);
		
		if(attacker)	Game.getInstance().addComboCount(1);
		
		return true;
	}
		
	
	/// <summary>
	/// Clears all heal and damage-window state; addForceToMe calls this after a heal-breaking
	/// knockback.
	/// </summary>
	private void resetStatus(){
		accHurtTimer = 0;
		accDmg = 0;
		isEmittHeal = false;
		isSpAttReady = false;
		attackTimer = 0;
		spAttTimer = 0;
	}
	
	public override void addForceToMe (Vector3 dirForce)
	{
		if(!canKnockBack)	return;
		
		if(Status==10){
			// While healing, knockback applies only once the same 10% damage threshold used in
			// getHit is reached.
			if(accDmg>=maxHp*0.1f){
				base.addForceToMe (dirForce);
				resetStatus();
			}
		}else
			base.addForceToMe (dirForce);
	}
	
	protected override void timerControl(){
		base.timerControl();
		if(accHurtTimer>0){
			accHurtTimer-=Time.deltaTime;
		}else
			accDmg = 0;
	}
	
	protected override void changeAIStatus(int iStatus){
		
		// Repeating the pending status does nothing, and nothing can change the status while it is
		// 4.
		if(this.nextStatus==iStatus)	return;
		if(Status==4)	return;
		
		// The later checks override earlier ones, so a Status 6 delay wins even when the target
		// status is an attack.
		float ai_aiTimer = 1.7f;	float ai_minTimer = 1.0f;
		if(Status==0){	ai_aiTimer = 0.5f;	ai_minTimer=0.25f;}
		if(iStatus==2 || iStatus == 9 || iStatus==10)
		{
			ai_aiTimer = 0.5f;	ai_minTimer=0.2f;
		}
		if(Status==6)
		{
			ai_aiTimer = 6.0f;	ai_minTimer=2.5f;
		}
		

		
		if(aiTimer<=0){
			// The delay is drawn in tenths with an exclusive upper bound: 0.2 to 0.5 becomes
			// Next(2,5), giving 0.2, 0.3 or 0.4. A delay still counting down is kept.
			aiTimer = GlobalRes.m_rand.Next((int)(ai_minTimer*10),(int)(ai_aiTimer*10));
			aiTimer = aiTimer/10.0f;
		}
		
		nextStatus = iStatus;
		
	}
	
	protected override bool processAttack()
	{
		if(Status==2 || Status==10)
		{
			float oldTimer=attackTimer;
			if(attackTimer>0)	attackTimer-=Time.deltaTime;
			else{
				startThink();
				// Kinematic bodies are left alone, since their velocity is not reset.
				if(!this.gameObject.rigidbody.isKinematic)
					rigidbody.velocity = Vector3.zero;
				
				
			}
			if(Status==2)
			{
				//Check Attack Time
				if(oldTimer>myAnim[melee_animteName].length*0.5f && attackTimer<=myAnim[melee_animteName].length*0.5f)
				{
					// The melee point is when half the clip remains.
					if(myPAttTimer<=0){
						myPAttTimer = myPAttFreq;
					}else
						return false;	//cancel time count
				}
			}else
			if(Status==10)
			{
				if(spAttTimer>0)	spAttTimer-=Time.deltaTime;
				else if(!isSpAttReady)
				{
					// isSpAttReady is only ever set false in this class, so this branch runs every
					// frame for the whole heal once the wind-up ends.
					myAnim.CrossFade(spAttack2_animteName);
					// The isEmittHeal guard spawns one heal effect per heal, with a 999 s
					// lifetime; it is removed explicitly.
					if(curHp<maxHp && !isEmittHeal){
						cloneEffObj = EffectManager.getInstance().createEffectAtPoint("eff-heal01", this.gameObject.transform.position,999);
						cloneEffObj.transform.Rotate(new Vector3(0,this.gameObject.transform.eulerAngles.y,0));
						cloneEffObj.transform.localScale = transform.localScale;
						cloneEffObj.transform.parent = transform;
						isEmittHeal=true;
						
					}
					
					// Leftover time carries over: at 0.02 s frames, 13 frames give 0.26, so one
					// tick heals and 0.01 is kept.
					healpoint+=Time.deltaTime;
					if(healpoint>0.25f){
						healpoint-=0.25f;	
					
						int amt = (int)(healPointPerTime*this.maxHp);
						heal(amt);
						// At full HP, HP is clamped, the action ends, and aiTimer is set to -1 so
						// the next changeAIStatus draws a fresh delay.
						if(curHp>=maxHp)
						{
							curHp = maxHp;
							this.attackTimer = 0;
							aiTimer = -1;
							myIsBlockMeleeEffect = false;
							if(cloneEffObj!=null){
								EffectManager.getInstance().removeEff(cloneEffObj);
								cloneEffObj = null;
								isEmittHeal = false;
							}
							this.startFastThink();
						}
						updateHPBar();
					}
					
				}
			}
		}
		return true;
	}

	public override void runHitAnimate (bool isKnockBack, int reduceDmg)
	{
		// While melee effects are blocked, as during a heal below the damage threshold, no hit
		// animation plays and the heal effect stays.
		if(isBlockMeleeEffect())	return;
		
		base.runHitAnimate (isKnockBack, reduceDmg);
		
		// Any hit animation that does play removes the heal effect, so the next heal spawns a new
		// one.
		if(cloneEffObj!=null){
			EffectManager.getInstance().removeEff(cloneEffObj);
			cloneEffObj = null;
			isEmittHeal = false;
		}
	}
	
	/// <summary>
	/// Each physics step handles fading, status processing, status damage and footsteps.
	/// </summary>
	private void FixedUpdate () 
	{
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}

	private void playFootStep(){
		// A footstep sound plays every 0.7 s, and only while the run clip is playing.
		if(!myAnim.IsPlaying(run_animteName))	return;
		if(playSound>0)	playSound-=Time.deltaTime;
		else{
			playSound = 0.7f;	
			SoundManager.getInstance().PlaySoundEffect("Enemies04b",gameObject.transform.position);
		}
	}
	

}
