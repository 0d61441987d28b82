/*
 * Melee enemy that records the player when a normal attack starts and damages it through
 * attackPlayer within 2.4 units of horizontal distance. The damage uses the first physical value
 * and a random roll, with a push that weakens with distance. Unlike its siblings it keeps the base
 * processAttack.
 */
using UnityEngine;


public class Stunner : Enemy
{
		
		private float spAttTimer = 0;
		private float playSound = 0.0f; //提醒效果聲
		private bool isSpAttReady = false;
		private GameObject PlayerObj;
		protected float Thisradius = 2.4f;
		public override void init(bool isFadeIn)
		{
				if(myEnemyID <= 0)
				{
						myEnemyID = 20;
				}
				
				radius = 1.2f;
				myHpBarOffset = new Vector3(0.0f,3.0f,0.0f);
				base.init(isFadeIn);
				
				minThinkingTime = 1.2f;
				maxThinkingTime = 1.8f;
				
				melee_animteName = "e011-a02-new";
				// ID, radius and bar offset are set before base.init; think times and clip names
				// after it.
				spAttack_animteName = "e011-a01-new";
		}
		
		//統一AI
		protected override void thinkAction()
		{
				base.thinkAction();
				myAnim.CrossFade("idle");
		}
		
		protected override void attack1Action(GameObject targetObj)
		{
				base.attack1Action(targetObj);
				// attackPlayer reads PlayerObj, so a Player-tagged target must have been recorded
				// here before it runs.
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
			Vector3 TargetPostion = new Vector3(transform.position.x,PlayerPosition.position.y,transform.position.z);
			float dis = Vector3.Distance(TargetPostion,PlayerPosition.position);
			if(Thisradius - dis >= 0)
			{
				Vector3 pushDir = PlayerPosition.position - TargetPostion;
				//攻擊公式*0.7~1.3
				float rndVal = GlobalRes.m_rand.Next(70,130);
				// First physical value times the status multiplier and the roll over 100; e.g. 40
				// with multiplier 1 and roll 120 gives 48.
				int dmgFinal = (int)((float)myPhysicalDmg[0]* (float)myStatusDmg * rndVal/100.0f);
				if(mainCharPtr.getHit(Vector3.zero,dmgFinal,false))
				{
						// Push strength at 1.2 units is 20*(2.4-1.2)/2.4 = 10, dropping to 0 at
						// the 2.4 edge; it applies only if getHit reports a hit.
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
