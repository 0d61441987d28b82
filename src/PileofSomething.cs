/*
 * Sets up a ranged enemy. attack2Action plays attack01 with a missile effect, and processAttack in
 * Status 9 fires one bullet when the timer crosses 55% of the clip. It holds still throughout the
 * attack and locks rotation for the last 40%. When attackTimer runs out, thinking restarts, and
 * non-kinematic bodies have their velocity and rotation lock cleared.
 */
using UnityEngine;

public class PileofSomething : Enemy {

	public PileofSomething()
	{
	}
	
	public override void init(bool isFadeIn){
		if(this.myEnemyID<=0)
			this.myEnemyID=6;
	
		radius = 1.75f;
		myHpBarOffset = new Vector3(0,4.5f,0);
		base.init(isFadeIn);
		
		bulletPath = "eff-missle-large";
		spAttack_animteName = "attack02";
		range_animteName = "attack01";
		getUp_animteName = "idle";
		// The bullet is twice the x scale, so a scale of 1.5 gives bullets of 3.
		bulletScale = this.transform.localScale.x*2.0f;
		minThinkingTime=0.0f;
		maxThinkingTime=0.2f;
		
		run_animteName = "run01";
	
	}
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	protected override void attack2Action(GameObject targetObj)
	{
		myAnim.CrossFade(range_animteName);
		// Unlike the roller's laser, the timer is exactly the clip length, with no trailing delay.
		this.attackTimer = myAnim[range_animteName].length ;
		haveAction=true;
		mySpAttDmg = (int)(this.myMentalDmg[0]*myStatusDmg);
		
		SoundManager.getInstance().PlaySoundEffect("Enemies05b", transform.position);
		GameObject e = EffectManager.getInstance().createEffectAtPoint("eff-missle02",gameObject.transform.position,1.8f);
		e.transform.eulerAngles = this.transform.eulerAngles;
		e.transform.localScale = this.transform.localScale;
	}	

	protected override bool processAttack()
	{
		if(Status==2 ||Status==9 || Status==10)
		{
			float oldTimer=attackTimer;
			if(attackTimer>0)	attackTimer-=Time.deltaTime;
			else{
				startThink();
				if(!this.gameObject.rigidbody.isKinematic)
				{
					rigidbody.velocity = Vector3.zero;
					// The rotation lock is released only for non-kinematic bodies.
					if(fixRotation)	fixRotation=false;
				}	
			}
			if(Status==9)
			{
				// Velocity is zeroed on every call, so the enemy cannot drift during the shot.
				gameObject.rigidbody.velocity = Vector3.zero;
				//Check Attack Time
				if(oldTimer>myAnim[range_animteName].length*0.55f && attackTimer<=myAnim[range_animteName].length*0.55f)
				{
					if(myMAttTimer<=0){
						// shotBullet fires only at the 55% crossing and only when myMAttTimer has
						// cooled down.
						shotBullet(true);
						myMAttTimer = myMAttFreq;
					}else
						return false;	//cancel time count
				}
				// Once the timer is in the last 40% of the clip, rotation stays locked until the
				// timer expires.
				if(oldTimer>myAnim[range_animteName].length*0.00f && attackTimer<=myAnim[range_animteName].length*0.4f){
					fixRotation = true;
				}
			}
		}
		return true;
	}

}
