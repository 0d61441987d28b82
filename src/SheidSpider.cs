/*
 * Adds a shield stance to the shared Enemy behaviour. While the shield is up the spider holds
 * still and tests each hit against its facing: a hit from the blocking side does no damage and
 * keeps only a fifth of its knockback, and a hit from the other side breaks the shield for 1.2
 * times damage. The shielded special attack runs in three clip phases, tracked by shieldStatus and
 * timed by attackTimer: spAttackAction plays the start, runLoop (called from outside) plays the
 * loop, and processAttack moves to runEnd and then back to thinking. After a landed hit, afterHit
 * poisons and pushes the player.
 */
using UnityEngine;

public class SheidSpider : Enemy
{
		/// <summary>
		/// Extra seconds added to the start and end clip lengths when attackTimer is set; the code
		/// here leaves it at 0.
		/// </summary>
		protected float spAttTimer = 0;
		protected float playSound = 0.0f; //提醒效果聲
		protected bool isSpAttReady = false;
		/// <summary>
		/// While true, processRotate stops horizontal motion and getHit runs the side test that
		/// decides between blocking and breaking the shield.
		/// </summary>
		public bool isShieldHere = false;
		
		protected string spAttack_animteNameLoop = null;
		protected string spAttack_animteNameEnd = null;

		//0:無
		//1.持盾防禦中
		//2.放棄盾牌了
		protected int shieldStatus= 0 ;
		
		/// <summary>
		/// Set by getHit on a blocked hit so addForceToMe scales that hit's knockback down; cleared
		/// again at the start of the next getHit that gets past the early rejections.
		/// </summary>
		protected bool isHitShield = false;
	
		/// <summary>
		/// When true in the chase state, processAttack takes the melee cooldown once and then
		/// clears this flag.
		/// </summary>
		protected bool enableAttack = false;
		public override void init(bool isFadeIn)
		{
				// initSetting runs before base.init, so the ID, radius, clip names and timings are
				// already set when the base setup runs.
				initSetting();
				base.init(isFadeIn);
		}
	
		protected virtual void initSetting()
		{
				// An ID assigned beforehand (above 0) is kept; only an unset ID falls back to 14.
				if(myEnemyID <= 0)
				{
						myEnemyID = 14;
				}
				
				//e008絕對不會動
				radius = 2.4f;
				melee_animteName = "attack01_e008";
				spAttack_animteName = "attack02-start_e008";
				spAttack_animteNameLoop = "attack02-loop_e008";
				spAttack_animteNameEnd ="attack02-end_e008";

				//範圍攻擊要設定
				minThinkingTime = 0.8f;
				maxThinkingTime = 1.2f;

				//血條高度
				myHpBarOffset = new Vector3(0.0f,3.0f,0.0f);


		}

		//統一AI
		protected override void thinkAction()
		{
			base.thinkAction();
			myAnim.CrossFade("idle");
		}
		
		
		//防禦模式
		protected override void spAttackAction(GameObject targetObj)
		{
				// Rewinds the start clip so a repeat special attack plays from its first frame
				// instead of resuming where the clip left off.
				myAnim[spAttack_animteName].time = 0;
				myAnim.CrossFade(spAttack_animteName);
				// shieldStatus is not changed here, so when this timer runs out processAttack does
				// not end ES_ATT2; the attack stays open until runLoop and then runEnd set later
				// phases.
				attackTimer = myAnim[spAttack_animteName].length +spAttTimer;
				haveAction = true;
		}
		
		
		//面向
		public override void processRotate()
		{
				//擺盾狀態不會動
				if(isShieldHere)
				{
						// Keeps only the vertical velocity so gravity still applies, and returns
						// before base.processRotate so the shield keeps its facing.
						gameObject.rigidbody.velocity = new Vector3(0f,gameObject.rigidbody.velocity.y,0f);
						return ;
				}	
				
				base.processRotate();
		}


		public override bool getHit(bool willknockBack, int dmg, int attackType, GameObject attacker)
		{
				//效果免疫中
				if (myStatusManager.isStatusActivate(GlobalRes.STAT_INUV))
				{
						return false;
				}
				if(isDie || myFadeFlag) //已經 Die 的傢伙不再受傷
				{
						return false;
				}
				//如果正在他Status是特殊攻擊中再傷害就爆哭了
				//因為特殊狀態通常是受他人control或是午夜光特效之類喔
				if(Status == EnemyState.ES_SPECIAL)
				{
						return false;
				}

				
				
				//防禦姿態免疫近身傷害
				int tempDMG  = dmg;
				// Cleared on each hit that passes the checks above, so a block from an earlier hit
				// does not weaken this hit's knockback.
				isHitShield = false;
				if(isShieldHere == true )
				{		
						float deltaX, deltaZ;
						float enemyAttackerRadio ;
						float posXYRad ;
						float weitknockRadByAttackPointing ;
						deltaX = attacker.transform.position.x - transform.position.x;
						deltaZ = attacker.transform.position.z - transform.position.z;
						// Atan2(dx, dz) gives the attacker's bearing in radians from +Z, the same
						// convention as Unity's yaw. The yaw on the next line is turned from
						// degrees into radians with pi/180, and the bounded difference shows which
						// side of the facing the attacker is on.
						enemyAttackerRadio = Mathf.Atan2(deltaX, deltaZ);
						enemyAttackerRadio = MainChar.getInstance().boundRotation(enemyAttackerRadio);
						posXYRad = MainChar.getInstance().boundRotation(transform.eulerAngles.y *0.0174532925f);
						weitknockRadByAttackPointing = MainChar.getInstance().boundRotation(enemyAttackerRadio - posXYRad);
						// The sign of the bounded relative angle alone decides the outcome:
						// negative blocks, zero or positive breaks the shield.
						if(weitknockRadByAttackPointing < 0.0f)//抵擋
						{
								willknockBack = false;
								tempDMG = 0;
								isHitShield = true;
								//被格擋後，防禦姿態中止，立刻對玩家進行攻擊
								setTarget(attacker);
								// A blocked hit turns on the attacker and returns true without
								// calling base.getHit, so no damage or base hit handling runs for
								// it.
								forceHit(tempDMG,attackType);
								
								// Clears the melee-block flag set by enableSheild even though
								// isShieldHere stays true.
								myIsBlockMeleeEffect = false;
								return true;
						}
						else
						{
								// Truncated 1.2 multiplier, e.g. 25 becomes 30 and 7 becomes 8
								// (8.4). The call below also runs startThink before base.getHit
								// applies the raised damage.
								tempDMG = (int)(tempDMG*1.2f);
								//被破壞盾
								disEnableSheild();
						}
				}
				
				//原本就要做得事情
				return base.getHit(willknockBack, tempDMG, attackType, attacker);;
		}
		
		protected override int finalCalculatedDamage(int dmg, float resist)
		{
				// Multiplier that drops the result to 0 while STAT_INUV is active, overriding the
				// 1-point floor.
				int immuDMG = 1;
				float tempResist = resist;
				if (myStatusManager.isStatusActivate(GlobalRes.STAT_INUV))
				{
						immuDMG = 0;
				}
				if (myStatusManager.isStatusActivate(GlobalRes.STAT_DAZE))
				{
						// STAT_DAZE halves resistance, e.g. resist 40 becomes 20 so 100 damage
						// yields 80 rather than 60.
						tempResist = tempResist / 2.0f;
				}
				// Example: dmg 50 with resist 90 gives 5. With resist 100 the result is 0, the
				// floor raises it to 1, and an active STAT_INUV then multiplies it back to 0.
				return Mathf.Max((int)((float)dmg * (100.0f - tempResist) / 100.0f),1) * immuDMG; //至少要有 1 點傷害
		}
		
		public override void addForceToMe(Vector3 dirForce)
		{
				// An enemy that cannot be knocked back ignores the push completely, including the
				// reduced push after a block.
				if(canKnockBack == false)
				{
						return;
				}
				Vector3 knockForce = dirForce;
				if(isHitShield == true)
				{
						// One fifth of the push after a block, e.g. (10,0,5) becomes (2,0,1).
						knockForce = dirForce /5.0f;
				}
				base.addForceToMe(knockForce);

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
								// Outside ES_ATT2 an expired timer ends the attack. Inside ES_ATT2
								// only the end phase (status 3) does, so an expired start or loop
								// phase waits for the next phase to begin.
								if( Status != EnemyState.ES_ATT2
								|| shieldStatus == 3
								)
								{
										//攻擊動畫播畢
										startThink();
										// Resets the phase to 0 here. Because of that, the ES_ATT2
										// branch below does not call runEnd again on the frame the
										// end phase finishes.
										shieldStatus = 0;
								}
						}
		
						if(Status == EnemyState.ES_CHASE)
						{

								//近距離攻擊
								if(enableAttack == true)
								{
										// If the melee cooldown is ready it restarts at myPAttFreq
										// and enableAttack is cleared. If it is still cooling, the
										// method returns false and leaves enableAttack set, so the
										// check repeats on the next call.
										if(myPAttTimer <= 0.0f)
										{
												myPAttTimer = myPAttFreq;
										}
										else
										{
												return false;
										}
										enableAttack = false;
								}
						}
						else if(Status == EnemyState.ES_ATT2)
						{
								//防禦動作							
								if(shieldStatus == 2 || shieldStatus == 3)//在揮舞中
								{
		
										if(attackTimer <= 0.0f)
										{
												//綁定動作完成 進入攻擊動作
												runEnd();
		
												//設為已使用
												if(mySAttTimer <= 0.0f)
												{
														mySAttTimer = mySAttFreq;
												}
												else
												{
														return false;
												}
										}
								}
						}
				}
			return true;
		}
		protected override bool afterHit()
		{
				// Without a target, neither poison nor push is applied and the base handling is
				// skipped.
				if(target == null)
				{
						return false;
				}
				posionAttack();
				attackPlayer();
				return base.afterHit();
		}
		protected override void preHit()
		{
				if(target == null)
				{
						return;
				}
		}
		
		protected virtual void attackPlayer()
		{
				MainChar mainCharacter = target.GetComponent<MainChar>();
				if(mainCharacter)
				{
						Vector3 pushDir = target.transform.position - transform.position;
						pushDir = pushDir.normalized;
						// y is replaced after normalizing, so the push also points downward. A
						// target 3 units along +X gives (1,-1,0), applied with strength 10.
						pushDir = new Vector3(pushDir.x, -1.0f, pushDir.z);
						mainCharacter.crushByOther(pushDir, 10.0f);
				}
		}
		
		protected virtual void posionAttack()
		{
				MainChar mainCharacter = target.GetComponent<MainChar>();
				// Only targets carrying MainChar are poisoned; any other target is left alone.
				if(mainCharacter)
				{
						mainCharacter.addStatus(StatusRes.STATUS_POIS1);
				}
		}
		public void disableMelee()
		{
				enableAttack = false;
		}
		
		
		public void enableSheild()
		{
				// Raises the stance: phase 1 and melee blocking on. getHit and processRotate read
				// isShieldHere.
				isShieldHere = true;
				shieldStatus = 1;
				myIsBlockMeleeEffect = true;
		}
		
		public void disEnableSheild()
		{
				isShieldHere = false;
				shieldStatus = 0;
				// Also restarts thinking, so a shield broken in getHit ends the current action
				// before the damage is applied.
				startThink();
				myIsBlockMeleeEffect = false;
		}
		
		
		
		//外部來呼叫
		public void runLoop()
		{
				myAnim.CrossFade(spAttack_animteNameLoop);
				// The loop lasts a random 1.8 to 4.4 s plus mySAttFreq. For example, a roll of 3.0
				// with mySAttFreq 5 gives 8 s before processAttack calls runEnd.
				attackTimer = Random.Range(1.8f,4.4f)+ mySAttFreq;
				shieldStatus = 2;
				haveAction = true;
		}
		
		
		void runEnd()
		{
				myAnim.CrossFade(spAttack_animteNameEnd);
				// The end phase lasts the end clip plus spAttTimer. Phase 3 lets processAttack
				// finish the attack and reset the phase to 0 when it expires.
				attackTimer = myAnim[spAttack_animteNameEnd].length +spAttTimer;
				shieldStatus = 3;
				haveAction = true;
		}
		
		public override void addStatus(int statusID)
		{
				// Dead enemies take no new statuses. Negative IDs are logged and dropped before
				// the base call.
				if (isDie)
				{
						return;
				}
				if (statusID < 0)
				{
						Debug.Log("Status ID cannot less than 0");
						return;
				}
				base.addStatus(statusID);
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
				// Footsteps only sound while the run clip plays.
				if(myAnim.IsPlaying(this.run_animteName) == false)
				{
						return ;
				}
				if (playSound > 0.0f) 
				{
						// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this
						// counts down in physics time.
						playSound -= Time.deltaTime;
				}
				else
				{
						// playSound starts at 0, so the first step of running sounds at once,
						// followed by one sound every 0.7 s.
						playSound = 0.7f;
						SoundManager.getInstance().PlaySoundEffect("Enemies06b",transform.position);
				}
				
		}
}
