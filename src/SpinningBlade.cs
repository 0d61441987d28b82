/*
 * Melee enemy that records the player when an attack starts, then hits it through attackPlayer or
 * spDamage using the horizontal distance to that player. attackPlayer deals randomised physical
 * damage within 3.5 units, with a push that grows the closer the player is. spDamage works within
 * 5.1 units: it may poison a player who is not already poisoned and deals the fixed SpMyDmg.
 * processAttack counts attackTimer down and takes the melee cooldown when the timer crosses 40% of
 * the melee clip.
 */
using UnityEngine;


public class SpinningBlade : Enemy
{

		private float spAttTimer = 0;
		private float playSound = 0.0f; //提醒效果聲
		private bool isSpAttReady = false;
		private GameObject PlayerObj;
		public int myDmg = 80;
		public int SpMyDmg = 15;
		protected float Thisradius = 3.5f;
		protected float SpRadius = 5.1f;
		public override void init(bool isFadeIn)
		{
				if(myEnemyID <= 0)
				{
						myEnemyID = 21;
				}
				
				radius = 1.6f;
				myHpBarOffset = new Vector3(0.0f,3.0f,0.0f);
				// ID, radius and bar offset are set before base.init; think times and clip names
				// after it, so those later values win.
				base.init(isFadeIn);
				
				minThinkingTime = 1.2f;
				maxThinkingTime = 1.8f;
				
				melee_animteName = "e011b-a02-new";
				spAttack_animteName = "e011b-a01-new";
		}
		
		//統一AI
		protected override void thinkAction()
		{
				base.thinkAction();
				myAnim.CrossFade("idle");
		}
		protected override bool processAttack()
		{
				if(Status == EnemyState.ES_CHASE
				|| Status == EnemyState.ES_ATT1
				|| Status == EnemyState.ES_ATT2
				)
				{
						
						float oldAttackTimer = attackTimer;
						// Once the timer has run out, startThink is called on every pass through
						// here while the status stays in one of the three attack states.
						if(attackTimer > 0.0f)
						{
								attackTimer -= Time.deltaTime;
						}
						else
						{
								//攻擊動畫播畢
								startThink();
						}
						
						// Fires only on the frame the timer drops past 40% of the melee clip;
						// false is returned if the melee cooldown is still running at that point.
						if(oldAttackTimer > myAnim[melee_animteName].length*0.4f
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
    protected override void spAttackAction(GameObject targetObj){
      myAnim.CrossFade(spAttack_animteName);
      attackTimer = myAnim[spAttack_animteName].length;
      haveAction = true;
			// Stores the target only when it is tagged Player; attackPlayer and spDamage read
			// PlayerObj and need it set by this or attack1Action first.
			if(targetObj.tag == "Player")
				{
				PlayerObj = targetObj;
				}
		}
		
		
		protected override void attack1Action(GameObject targetObj)
		{
				base.attack1Action(targetObj);
				if(targetObj.tag == "Player")
				{
				PlayerObj = targetObj;
				}
		}
			
	public void attackPlayer()
	{
		if(PlayerObj.tag == "Player")//傷害玩家
		{
			MainChar mainCharPtr = PlayerObj.GetComponent<MainChar>();
			Transform PlayerPosition = mainCharPtr.gameObject.transform;
			// Uses this enemy's x and z with the player's own height, so the measured distance
			// ignores height difference.
			Vector3 TargetPostion = new Vector3(transform.position.x,PlayerPosition.position.y,transform.position.z);
			float dis = Vector3.Distance(TargetPostion,PlayerPosition.position);
			if(Thisradius - dis >= 0)
			{
				Vector3 pushDir = PlayerPosition.position - TargetPostion;
				//攻擊公式*0.7~1.3
				Random.seed = (int)System.DateTime.Now.Ticks;
				float rndVal = GlobalRes.m_rand.Next(70,130);
				// First physical damage value times the status multiplier, scaled by the roll over
				// 100; a roll of 100 gives the unscaled value.
				int dmgFinal = (int)((float)myPhysicalDmg[0]* (float)myStatusDmg * rndVal/100.0f);
				if(mainCharPtr.getHit(Vector3.zero,dmgFinal,false))
				{
						// The push only happens if getHit reports a hit. Its strength falls off
						// linearly with distance: at 1.4 units it is 20*(3.5-1.4)/3.5 = 12, and at
						// the edge it is 0.
						mainCharPtr.crushByOther(pushDir.normalized, 20.0f*(Thisradius - dis)/Thisradius);
				}
			}
			
		}
	}
	
		private void spDamage()
		{
				if(PlayerObj.tag == "Player")//傷害玩家
				{
						MainChar mainCharPtr = PlayerObj.GetComponent<MainChar>();
						Transform PlayerPosition = mainCharPtr.gameObject.transform;
						Vector3 TargetPostion = new Vector3(transform.position.x,PlayerPosition.position.y,transform.position.z);
						float dis = Vector3.Distance(TargetPostion,PlayerPosition.position);
						if(SpRadius - dis >= 0)
						{
								Random.seed = (int)System.DateTime.Now.Ticks;
								//10%機率 毒
								int rndVal = Random.Range(0,100);
								if(!MainCharStat.getInstance().myStatusManager.isStatusActivate(GlobalRes.STAT_POIS) && rndVal < 10)
								{
										mainCharPtr.addStatus(StatusRes.STATUS_POIS1);
								}
								//攻擊公式*0.7~1.3
								float rndVal2 = GlobalRes.m_rand.Next(70,130);
								int dmgFinal = (int)((float)myMentalDmg[1] * myStatusDmg* rndVal2 /100.0f);
								// The damage here is the fixed SpMyDmg (15 unless changed in the
								// inspector), without the random roll.
								mainCharPtr.getHit(Vector3.zero,SpMyDmg,false);
						}
						
				}
		}
		
		#region unity lifecycle
		void FixedUpdate()
		{
				processFade();		 //主角相關影響解除
				statusProcess();	   //推未SE處理函式
				processStatusDamage(); //結算狀態傷害 
				playFootStep();
		}
		#endregion
		void playFootStep()
		{
				// Footsteps only sound while the run clip plays, once every 0.7 s.
				if(myAnim.IsPlaying(this.run_animteName) == false)
				{
						return ;
				}
				
				if (playSound > 0.0f) 
				{
						playSound -= Time.deltaTime;
				}
				else
				{
						playSound = 0.7f;
						SoundManager.getInstance().PlaySoundEffect("Enemies13_2",transform.position);
				}
				
		}
}
