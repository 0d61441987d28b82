/*
 * Runs a small spider enemy that can belong to a Carrier queen. The queen sets myQueen, calls
 * calOffset to remember where the spider sits relative to her, and drives its AI each tick.
 * resetStartPos uses that offset to rebuild the start location around her current position. The
 * spider waits a randomly chosen delay before a requested AI state takes effect, and when it dies
 * it leaves the queen's child list.
 */
using UnityEngine;

using System;


public class CrystalSpider : Enemy {

	public Carrier myQueen;
	
	private Vector3 myQueenPosOffset;
	private float playSound;

	#region Init == Init == Init
	
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0) {
			myEnemyID = 12;
		}
		radius = 0.4f;
		myHpBarOffset = new Vector3(0.0f, 2.2f, 0.0f);
		
		base.init(isFadeIn);
		
		minThinkingTime = 0.6f;
		maxThinkingTime = 0.8f;

		// Runs after base.init, so the run clip plays at double speed.
		myAnim.animation[run_animteName].speed = 2f;
		melee_animteName = "attack01_e007a";
		
		
	}
	
	
	public Vector3 calOffset(){
		if(myQueen != null){
			// The offset is from the queen to this spider, so resetStartPos reconstructs the
			// spider's spawn point relative to her.
			myQueenPosOffset = gameObject.transform.position - myQueen.gameObject.transform.position;
		}
		return myQueenPosOffset;
	}
	
	public void resetStartPos(){
		if(myQueen != null){
			startLocation = myQueen.gameObject.transform.position + myQueenPosOffset;
		}
	}
	
	#endregion
	
	#region AI
	
	
	
	protected override void thinkAction ()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	
	/// <summary>
	/// A request matching the pending state is ignored. Later checks win: STOP gives 4.5 to 7
	/// seconds, else an attack gives 0.2 to 0.5, else leaving BACK gives 0.25 to 0.5, otherwise 0.5
	/// to 1.2.
	/// </summary>
	protected override void changeAIStatus (int iStatus)
	{
		if (nextStatus == iStatus) {
			return;
		}
		float max = 1.2f;
		float min = 0.5f;
		if(Status == AI_BACK){
			max = 0.5f;
			min = 0.25f;
		}
		if (iStatus == AI_ATTACK_MELEE || iStatus == AI_ATTACK_RANGE || iStatus == AI_ATTACK_SPECIAL) {
			max = 0.5f;
			min = 0.2f;
		}
		if(Status == AI_STOP) {
			max = 7f; min = 4.5f;
		}
		
		// A delay that is still counting is kept; only the pending state changes.
		if (aiTimer <= 0) {
			aiTimer = UnityEngine.Random.Range(min, max);
		}
		nextStatus = iStatus;
	}
	
	protected override void handleDie ()
	{
		base.handleDie();
		// Leaves the queen's list only if actually dead and still owned.
		if(getIsDie() && myQueen != null){
			myQueen.RemoveChild(this);
		}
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
			SoundManager.getInstance().PlaySoundEffect("Enemies08e3", transform.position);
		}
	}
	
	#endregion
	
}
