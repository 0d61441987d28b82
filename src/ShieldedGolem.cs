/*
 * Enemy variant whose ranged attack works through a separate GolemShield component. attack2Action
 * plays the clip, locks rotation and copies the scaled damage into myShieldClass.myDmg, and
 * enableShield and disAbleShield switch that component's enableAttack flag. processAttack counts
 * attackTimer down, and on expiry it restarts thinking, stops the body and restores rotation.
 */
using UnityEngine;

public class ShieldedGolem : Enemy
{
	public GolemShield myShieldClass;
	public override void init(bool isFadeIn)
	{
		if(myEnemyID <= 0)
		{
			myEnemyID = 10;
		}
		radius = 1.4f;
		myHpBarOffset = new Vector3(-0.6f,3.6f,0.0f);
		base.init(isFadeIn);
		// Clip names and think times are set after base.init, so they replace anything base.init
		// assigned to them.
		melee_animteName = "e006-attack01";
		spAttack_animteName = "e006-attack02";
		range_animteName = "e006-attack03";
		range_animteName = "e006-attack04";
		minThinkingTime = 1.8f;
		maxThinkingTime = 2.5f;
		EnemyRes.Enemy_INFO myInfo = EnemyRes.getInstance().getEnemyInfo(myEnemyID);
		
			}
			
			//AI處理
			protected override void thinkAction()
			{
		base.thinkAction();
		myAnim.CrossFade("idle");
			}
			
			protected override void attack2Action(GameObject targetObj)
			{
		myAnim.CrossFade(range_animteName);
		attackTimer = myAnim[range_animteName].length+ 1.15f;
		haveAction = true;
		// Second physical damage value times the status multiplier, truncated, and stored on the
		// shield for its own hits.
		mySpAttDmg = (int)(myPhysicalDmg[1]* myStatusDmg);
		myShieldClass.myDmg= mySpAttDmg;
		noRotation = true;
			}
			
			protected override bool processAttack()
			{
		if(Status == EnemyState.ES_CHASE
			|| Status == EnemyState.ES_ATT1
			)
		{
			float oldAttackTimer = attackTimer;
			if(attackTimer > 0.0f)
			{
				attackTimer -= Time.deltaTime;
			}
			else
			{
				//攻擊動畫播畢
				startThink();
				rigidbody.velocity =Vector3.zero;
				if(fixRotation)
				{
					fixRotation = false;
				}
				noRotation = false;
			}
			
			// True only on the frame the timer falls past 40% of the melee clip, e.g. when the
			// timer crosses 0.8 for a 2 s clip. If the melee cooldown is still running at that
			// moment, false is returned.
			if(Status == EnemyState.ES_CHASE
				&& oldAttackTimer > myAnim[melee_animteName].length*0.4f
				&& attackTimer <= myAnim[melee_animteName].length*0.4f
				)
			{
				if(myPAttTimer <= 0.0f)
				{
					myPAttTimer = myPAttFreq;
				}
				else
				{
					return false;
				}
			}
			
		}
				return true;
			}
	
	public void enableShield()
	{
		myShieldClass.enableAttack = true;
	}
	public void disAbleShield()
	{
		myShieldClass.enableAttack = false;
	}
}
