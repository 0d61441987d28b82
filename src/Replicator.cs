/*
 * Sets up an enemy whose melee attack leaves explosives. attack1Action spawns an effect two units
 * to its left and arms attackTargetTimer for one clip length. processAttack counts that timer down
 * and then drops a 20 s mine at the same offset. Every processAttack call also activates the
 * assigned AddSpwanPoint objects whenever thinking has ended and no action is running. FixedUpdate
 * handles fading, status, status damage and footsteps.
 */
using UnityEngine;

public class Replicator : Enemy {
	private float spAttTimer;
	private float playSound;
	private bool  isSpAttReady;
	private bool isPutAttackObject=false;
	private GameObject PlayerObj=null;
	protected float Thisradius = 3.5f;
	protected float SpRadius = 5.1f;
	protected float attackTargetTimer;
	private GameObject myEff;
	protected string eff_a014_Name;
	public GameObject[] AddSpwanPoint = new GameObject[10];
	
	public Replicator( )
	{
	}
	
	/// <summary>
	/// The clip names are assigned before base.init, while the thinking times and effect name are
	/// assigned after it.
	/// </summary>
	public override void init(bool isFadeIn){
		if(this.myEnemyID<=0)
			this.myEnemyID=24;
		
		radius = 2.8f;
		myHpBarOffset = new Vector3(0,3.8f,0);
		//process animation
		melee_animteName="e014-attack01";
		range_animteName = "e014-attack01";
		run_animteName = "e014-run";
		idle_animteName = "e014-idle";
		hit_animteName = "e014-hit";	
		spAttack_animteName = "e014-attack02";
		ko_animteName = "e014-ko";
		getUp_animteName = "e014-getup";
		
		base.init(isFadeIn);
		minThinkingTime=1.2f;
		maxThinkingTime=1.8f;
		eff_a014_Name = "eff-e014-a01";
	}
	private void enableSpawnPoint(){
		// Spawn points are switched on only between actions, after thinking ends.
		if(isThinkEnd && !haveAction)
		{
			for(int i=0;i<AddSpwanPoint.Length;i++)
			{
				// Empty slots in the ten-slot array are skipped.
				if(AddSpwanPoint[i] != null){
					AddSpwanPoint[i].SetActive(true);
				}
			}
		}
	}
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade(idle_animteName);
	}
	
	protected override bool processAttack()
	{
		enableSpawnPoint();
		if(Status==2 ||Status==9 || Status==10)
		{
			float oldTimer=attackTimer;
			// The same melee-clip window is checked in all three statuses, including the ranged
			// and special ones.
			if(attackTimer>0)	attackTimer-=Time.deltaTime;
			else{
				startThink();	
			}
			
			//Check Attack Time
			if(oldTimer>myAnim[melee_animteName].length*0.4f && attackTimer<=myAnim[melee_animteName].length*0.4f)
			{
				if(myPAttTimer<=0){
					myPAttTimer = myPAttFreq;
				}else
					return false;	//cancel time count
			}
		
			// The mine is dropped only once per armed attack, when attackTargetTimer runs out.
			if(attackTargetTimer>0)	attackTargetTimer-=Time.deltaTime;
			else if(isPutAttackObject){
				GameObject o = EffectManager.getInstance().createEffectAtPoint("eff-e014-a01-mine", this.transform.position, 20);
				// It is placed 0.3 above the enemy and 2 units along its negative right axis.
				o.transform.position =  new Vector3(transform.position.x, transform.position.y + 0.3f,transform.position.z) - transform.right*2;
				isPutAttackObject = false;
			}
		}
		
		
		return true;
	}
	
	protected override void attack1Action( GameObject targetObj){
		base.attack1Action(targetObj);
		
		GameObject o = EffectManager.getInstance().createEffectAtPoint(eff_a014_Name, this.transform.position, 1);
		o.transform.position =  new Vector3(transform.position.x, transform.position.y + 0.3f,transform.position.z)  - transform.right*2;
		// The attack effect is parented to the enemy so it follows it; the later mine is not
		// parented.
		o.transform.parent = this.gameObject.transform;
		attackTargetTimer = myAnim[melee_animteName].length;
		isPutAttackObject = true;
		
		
	}
	private void FixedUpdate () 
	{
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}

	private void playFootStep(){
		// A footstep sound plays every 0.7 s while the run clip is playing.
		if(!myAnim.IsPlaying(run_animteName))	return;
		if(playSound>0)	playSound-=Time.deltaTime;
		else{
			playSound = 0.7f;	
			SoundManager.getInstance().PlaySoundEffect("Enemies13_2",gameObject.transform.position);
		}
	}
	
			
	
}
