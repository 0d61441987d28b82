/*
 * Enemy whose special attack attaches an effect, with two hit paths. spDamage stuns a recorded
 * player within 8 units and deals randomised mental damage, and shotWeb fires three projectiles
 * side by side. shotBullet spawns the three from one prefab at body height, places them 3.6 units
 * left and 2.8 units before and behind the centre, and pushes all of them the same way.
 * processAttack here only counts attackTimer down and restarts thinking when it runs out.
 */
using UnityEngine;


public class TriggerEnemy : Enemy
{
		
		private float spAttTimer = 0;
		private float playSound = 0.0f; //提醒效果聲
		private bool isSpAttReady = false;
		private GameObject PlayerObj;
		protected float SpRadius = 8.0f;
		public override void init(bool isFadeIn)
		{
				if(myEnemyID <= 0)
				{
						myEnemyID = 27;
				}
				
				radius = 1.6f;
				bulletPath = "eff-e012-a2-projectile";
				myHpBarOffset = new Vector3(0.0f,3.5f,0.0f);
				// ID, radius, bullet path and bar offset are set before base.init; think times and
				// clip names after it.
				base.init(isFadeIn);
				
				minThinkingTime = 1.2f;
				maxThinkingTime = 1.8f;
				
				spAttack_animteName = "e012-attack02";
				melee_animteName = null;
		}
		
		//統一AI
		protected override void thinkAction()
		{
				base.thinkAction();
				myAnim.CrossFade("idle");
		}
		
		
		private void shotWeb()
		{
				// false selects non-mental damage for the bullets.
				shotBullet(false);
		}
	
		protected override void shotBullet(bool isMental)
		{
				GameObject objBullet = GeneralResourceManager.getInstance().getEBulletObject(bulletPath);
				float gunRad = transform.eulerAngles.y;
				// Subtracting 90 degrees turns the force direction from the facing to its left
				// side. For yaw 0 the direction below is (sin -90, 0, cos -90) = (-1,0,0), which
				// is -transform.right.
				gunRad -= 90;
				float sin = 1f * Mathf.Sin(gunRad * 0.0174532925f);
				float cos = 1f * Mathf.Cos(gunRad * 0.0174532925f);
				GameObject obj = (GameObject)GameObject.Instantiate(objBullet, new Vector3(transform.position.x,transform.position.y + radius,transform.position.z),Quaternion.identity);
				 GameObject obj2 = (GameObject)GameObject.Instantiate(objBullet, new Vector3(transform.position.x,transform.position.y + radius,transform.position.z),Quaternion.identity);
				GameObject obj3 = (GameObject)GameObject.Instantiate(objBullet, new Vector3(transform.position.x,transform.position.y + radius,transform.position.z),Quaternion.identity);
				EnemyBullet bullet = obj.GetComponent<EnemyBullet>();
				// One roll is shared by all three bullets, so they carry the same damage.
				float rndVal = GlobalRes.m_rand.Next(70,130);
	
				int dmgFinal = (int)((float)myMentalDmg[1]* myStatusDmg * rndVal/100.0f);
				bullet.setDamage(dmgFinal,isMental);
			    EnemyBullet bullet2 = obj2.GetComponent<EnemyBullet>();
				bullet2.setDamage(dmgFinal,isMental);
						EnemyBullet bullet3 = obj3.GetComponent<EnemyBullet>();
				bullet3.setDamage(dmgFinal,isMental);

				// One bullet starts 3.6 units to the left and the other two 2.8 units ahead of and
				// behind the centre, forming a line along the facing that travels sideways.
				obj.transform.position= new Vector3(transform.position.x,transform.position.y + radius,transform.position.z) - transform.right*3.6f;
				obj2.transform.position= new Vector3(transform.position.x,transform.position.y + radius,transform.position.z) - transform.forward*2.8f;
				obj3.transform.position= new Vector3(transform.position.x,transform.position.y + radius,transform.position.z) + transform.forward*2.8f;
				        // Each bullet starts at identity rotation, so this gives it the enemy's
				        // yaw.
				        obj.transform.Rotate(new Vector3(0f,transform.eulerAngles.y,0f));
						obj2.transform.Rotate(new Vector3(0f,transform.eulerAngles.y,0f));
						obj3.transform.Rotate(new Vector3(0f,transform.eulerAngles.y,0f));


				Vector3 forceDir = new Vector3(sin,0,cos);
				float shotPower = 5000.0f;
				// The same force of 5000 along the left-hand direction is added to each bullet's
				// rigidbody.
				Vector3 ForceVec = shotPower*forceDir;
				obj.rigidbody.AddForce(ForceVec);
						obj2.rigidbody.AddForce(ForceVec);
						obj3.rigidbody.AddForce(ForceVec);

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
				// The effect is parented to the enemy so it follows its position and rotation
				// after it is spawned.
				GameObject effectObj = EffectManager.getInstance().createEffectAtPoint("eff-e012-a2",transform.position,3.0f);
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
						
						// Horizontal distance only, so the 8 unit radius ignores height.
						if(SpRadius - dis >= 0)
						{
								
								// The stun is added before getHit, so it applies even when the hit
								// itself does not land.
								mainCharPtr.addStatus(StatusRes.STATUS_STUN);
								float rndVal = GlobalRes.m_rand.Next(70,130);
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
