/*
 * Runs a golem enemy whose melee hit deals mental-based damage. calActualMeleeDamage rolls the
 * amount, and dualDmgToCharacter computes the hit direction and passes both to the player's
 * getHit. processAttack handles only the melee state: it counts attackTimer down and then returns
 * to thinking, zeroes velocity and releases the rotation lock.
 */
using UnityEngine;

using System;

public class DiamondGolem : Enemy {
	
	private float playSound;
	
	#region AI
	
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0) {
			myEnemyID = 9;
		}
		radius = 1.4f;
		myHpBarOffset = new Vector3(-0.6f, 4f, 0.0f);
		base.init(isFadeIn);
		minThinkingTime = 1.8f;
		maxThinkingTime = 2.5f;
		melee_animteName = "e006-attack01";
		spAttack_animteName = "e006-attack02";
		range_animteName = "e006-attack03";
	}
	
	protected override void thinkAction ()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	protected override bool processAttack ()
	{
		if (Status == AI_ATTACK_MELEE) {
			float prevTimer = attackTimer;
			if (attackTimer > 0) {
				attackTimer -= Time.deltaTime;
			}
			else {
				startThink();
				rigidbody.velocity = Vector3.zero;
				if (fixRotation) fixRotation = false;
			}
		}
		return true;
	}
	
	protected override int calActualMeleeDamage ()
	{
		// Float roll between 80 and 120 percent of mental damage times the status multiplier,
		// truncated, e.g. 50 gives 40 to 60.
		return (int)UnityEngine.Random.Range((myMentalDmg[0] * myStatusDmg*0.8f),(myMentalDmg[0] * myStatusDmg*1.2f));
	}
	
	protected override bool dualDmgToCharacter (GameObject targetObj, float dist)
	{
		int dmg = calActualMeleeDamage();
		Vector3 hitDir = calAngle(targetObj.transform.position, dist);
		MainChar pCharScript = targetObj.GetComponent<MainChar>();
		// Returns false when the target has no MainChar.
		if (!pCharScript) { return false; }
		// The third argument is true here, whereas the Commander's hits pass false; the result is
		// whatever getHit returns.
		bool turnOnLadyEffect = pCharScript.getHit(hitDir, dmg, true);
		return turnOnLadyEffect;
	}
	#endregion
	
	#region Defaul == Default == Defaul
	
	void FixedUpdate () 
	{		
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}
	
	void playFootStep(){
		if(!myAnim.IsPlaying(run_animteName)){ return; }
		if(playSound > 0f) playSound -= Time.deltaTime;
		else{
			playSound = 0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies06b", transform.position);
		}
	}
	
	#endregion
}
