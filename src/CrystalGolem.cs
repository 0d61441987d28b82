/*
 * Runs a golem enemy that idles while thinking and plays a footstep sound while running. Its
 * processAttack only handles the melee state: it counts attackTimer down and, once the timer runs
 * out, returns to thinking, zeroes velocity and releases the rotation lock. It always returns
 * true, so there is no partial-attack window.
 */
using UnityEngine;



public class CrystalGolem : Enemy {
	
	private float playSound;
	
	#region AI
	
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0) {
			// The enemy ID falls back to 8 only when none was assigned.
			myEnemyID = 8;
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
	
	#endregion
	
	#region Defaul == Default == Defaul
	
	void FixedUpdate () 
	{		
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}
	
	/// <summary>
	/// Plays the step sound at most every 0.7 seconds while the run clip plays.
	/// </summary>
	void playFootStep(){
		if(!myAnim.IsPlaying(run_animteName)){ return; }
		if(playSound > 0f) playSound -= Time.deltaTime;
		else{
			playSound = 0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies046b", transform.position);
		}
	}
	
	#endregion
	
}
