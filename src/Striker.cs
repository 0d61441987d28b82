/*
 * Melee enemy that records the player when a normal attack starts and damages it through
 * attackPlayer within 3.5 units of horizontal distance. The damage uses the first physical value,
 * a random roll and a distance-scaled push. processAttack counts attackTimer down, restarts
 * thinking when it expires, and takes the melee cooldown when the timer crosses 40% of the melee
 * clip.
 */
using UnityEngine;


public class Striker : Enemy
{
		
		private float spAttTimer = 0;
		private float playSound = 0.0f; //提醒效果聲
		private bool isSpAttReady = false;
		private GameObject PlayerObj;
		protected float Thisradius = 3.5f;
		public override void init(bool isFadeIn)
		{
				if(myEnemyID <= 0)
				{
						myEnemyID = 22;
				}
				
				radius = 1.8f;
				myHpBarOffset = new Vector3(0.0f,2.8f,0.0f);
				base.init(isFadeIn);
				
				minThinkingTime = 1.2f;
				maxThinkingTime = 1.8f;
				
				melee_animteName = "eff-e013-attack01";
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
						if(attackTimer > 0.0f)
						{
								attackTimer -= Time.deltaTime;
						}
						else
						{
								//攻擊動畫播畢
								startThink();
						}
						
						// Fires only on the frame the timer passes 40% of the melee clip; false is
						// returned while the melee cooldown is still running.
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
		protected override void attack1Action(GameObject targetObj)
		{
				base.attack1Action(targetObj);
				// PlayerObj is set only for targets tagged Player; attackPlayer reads it and needs
				// it set first.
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
			// The player's own height is used, so only horizontal distance counts toward the 3.5
			// radius.
			Vector3 TargetPostion = new Vector3(transform.position.x,PlayerPosition.position.y,transform.position.z);
			float dis = Vector3.Distance(TargetPostion,PlayerPosition.position);
			if(Thisradius - dis >= 0)
			{
				Vector3 pushDir = PlayerPosition.position - TargetPostion;
				//攻擊公式*0.7~1.3
				Random.seed = (int)System.DateTime.Now.Ticks;
				float rndVal = GlobalRes.m_rand.Next(70,130);
				int dmgFinal = (int)((float)myPhysicalDmg[0]* (float)myStatusDmg * rndVal/100.0f);
				if(mainCharPtr.getHit(Vector3.zero,dmgFinal,false))
				{
						// Push strength falls off linearly, e.g. 20*(3.5-0.7)/3.5 = 16 at 0.7
						// units, and applies only if getHit reports a hit.
						mainCharPtr.crushByOther(pushDir.normalized, 20.0f*(Thisradius - dis)/Thisradius);
				}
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
				// Returns unless the run clip and idle are both playing, so the step sound needs
				// the two clips active together.
				if(myAnim.IsPlaying(this.run_animteName) == false || (myAnim.IsPlaying("idle") == false))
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
