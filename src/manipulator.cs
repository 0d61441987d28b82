/*
 * Enemy whose special attack plays the same clip as its melee and attaches an effect. spDamage
 * stuns a recorded player within 4.8 units of horizontal distance and deals randomised mental
 * damage. processAttack here only counts attackTimer down and restarts thinking when it runs out.
 */
using UnityEngine;


public class manipulator : Enemy
{
		
		private float spAttTimer = 0;
		private float playSound = 0.0f; //提醒效果聲
		private bool isSpAttReady = false;
		private GameObject PlayerObj;
		protected float SpRadius = 4.8f;
		public override void init(bool isFadeIn)
		{
				if(myEnemyID <= 0)
				{
						myEnemyID = 26;
				}
				
				radius = 1.6f;
				myHpBarOffset = new Vector3(0.0f,3.5f,0.0f);
				// ID, radius and bar offset are set before base.init; think times and the shared
				// clip name after it.
				base.init(isFadeIn);
				
				minThinkingTime = 1.8f;
				maxThinkingTime = 2.3f;
				
				melee_animteName = "e012-attack01";
				spAttack_animteName = "e012-attack01";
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
						
				}
				return true;
		}
		
		protected override void spAttackAction(GameObject targetObj)
		{
				myAnim.CrossFade(spAttack_animteName);
				attackTimer = myAnim[spAttack_animteName].length;
				haveAction = true;
				// The effect is parented to the enemy so it follows it after spawning.
				GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-e012-a1",transform.position,1.0f);
				effectObj.transform.eulerAngles = transform.eulerAngles;
				effectObj.transform.parent = this.transform;	
				// spDamage reads PlayerObj, so a Player-tagged target must be recorded here or in
				// attack1Action first.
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
								// The stun is applied before the damage, whatever getHit returns.
								mainCharPtr.addStatus(StatusRes.STATUS_STUN);
								//攻擊公式*0.7~1.3
								float rndVal = GlobalRes.m_rand.Next(70,130);
								// Second mental damage value times the status multiplier and the
								// roll over 100; e.g. 30 with multiplier 1 and roll 80 gives 24.
								int dmgFinal = (int)((float)myMentalDmg[1]* myStatusDmg * rndVal/100.0f);
								mainCharPtr.getHit(Vector3.zero,dmgFinal,false);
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
				// Returns unless the run clip and idle are both playing at once.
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
