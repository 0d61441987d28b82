/*
 * Drives a boss enemy with three attacks: a melee sweep resolved in attackPlayer, a range attack
 * that plays an animation and effect, and a special charge. processAttack runs each frame during
 * an attack. It counts attackTimer down, goes back to thinking when the timer runs out, and for
 * the charge steps through movetopointTimer, canPlaySpAtt, action, spAttTimer and
 * spAttFinishTimer, all of which spAttackAction sets up. The action methods cache PlayerObj, which
 * attackPlayer and Attack3Damage read later, so an action must run before either of them. During
 * the charge the box collider is widened, and CollisionFunction deals contact damage to players
 * and other enemies.
 */
using UnityEngine;

public class Agent : Enemy
{
	/// <summary>
	/// Counts down the length of the charge start animation; the loop phase begins once it reaches
	/// zero.
	/// </summary>
	private float spAttTimer = 0;
	/// <summary>
	/// Seconds of charge loop left, seeded from SploopTimer; the loop animation is held while it is
	/// positive.
	/// </summary>
	private float spAttFinishTimer = 0;
	/// <summary>
	/// Time allowed to reach SpAttack3Pos; set to -1 on arrival so the approach branch is skipped
	/// from then on.
	/// </summary>
	private float movetopointTimer = 0;
	private float myFinishTimer = 0;
	private float playSound = 0;
	private bool isSpAttReady = false;
	/// <summary>
	/// Set for one frame on arrival, so that the next frame starts the charge animation exactly
	/// once.
	/// </summary>
	private bool canPlaySpAtt = false;
	
	/// <summary>
	/// True while the charge runs; the start, loop and end phases only advance while it is set.
	/// </summary>
	private bool action = false;
	
	/// <summary>
	/// Target cached by the attack actions and read by attackPlayer and Attack3Damage; it is only
	/// assigned when the target's tag is Player.
	/// </summary>
	private GameObject PlayerObj;
	private GameObject eff;
	private GameObject eff2;
	
	//攻撃目標が移動しているかを管理する
	protected Vector3 oldCharPos;
	
	private BoxCollider myBox;
	
	private string MySpAttackLoop;
	private string MySpAttackFinish;
	
	/// <summary>
	/// Point the boss must come within 15 units of before the charge can begin.
	/// </summary>
	public Vector3 SpAttack3Pos;
	
	public int myDmg = 90;
	public int SpMyDmg = 150;
	public int att2Dmg = 100;
	
	//攻撃３専用パラメータ
	private bool isSpFinish = true;
	/// <summary>
	/// Reach of the melee sweep; both the allowed angle and the knockback fall to zero at this
	/// distance.
	/// </summary>
	protected float Thisradius = 9.5f;
	protected float SpRadius = 18;
	/// <summary>
	/// Reach of Attack3Damage; a player closer than this is hit and pushed harder the nearer they
	/// stand.
	/// </summary>
	protected float att2Radius = 7;
	
	/// <summary>
	/// Length of the charge loop in seconds; also used as the lifetime of the loop effect.
	/// </summary>
	public float SploopTimer = 2;
	
	
	// Use this for initialization
	public override void init(bool isFadeIn)
	{
		// A positive ID is kept; zero or less falls back to 28.
		if(myEnemyID <= 0)
		{
			myEnemyID = 28;
		}
		radius = 4.0f;
	
		myHpBarOffset = new Vector3(0,4.9f,0);
		
		// Radius and HP bar offset are set before base.init, and the thinking times and animation
		// names after it, so these later values win over anything base.init writes to the same
		// fields.
		base.init(isFadeIn);
		
		minThinkingTime = 1.2f;
		maxThinkingTime = 1.8f;
		
		melee_animteName = "e016-attack01";
		range_animteName = "e016-attack02";
		spAttack_animteName = "e016-attack03-start";
		MySpAttackLoop = "e016-attack03-loop";
		MySpAttackFinish = "e016-attack03-end";
		
		myBox = this.GetComponent<BoxCollider>();
				
	}
	
    //thinkActionは継承先でoverrideして、いろいろいじっているので毎回thinkActionが呼ばれる
    //度に、アニメーションが指定したものに戻されてしまう。そのため継承先でthinkActionを
    //オーバーライドしたら毎回CorssFade( setAnimationForWarp() )を実行するように変更した

	protected override void thinkAction()
	{
		base.thinkAction();
        myAnim.CrossFade("idle");			
	}
	
	protected override bool processAttack()
	{
		if (Status == D.ESTATUS_MELEE_ATTACK ||
            Status == D.ESTATUS_MIDLE_ATTACK ||
			Status == D.ESTATUS_SP_ATTACK)
		{
			// Timer value before this frame's decrement; a hit frame is the one where the timer
			// goes from above a threshold to at or below it.
			float BeforeattTimer = attackTimer;
					
			if (attackTimer> 0)
			{
				attackTimer -= Time.deltaTime;
			}
			else
			{
				startThink();
			}
			
			if (Status == D.ESTATUS_MELEE_ATTACK ||
			    Status == D.ESTATUS_MIDLE_ATTACK)
			{
				// Example: a 2 s melee animation gives a threshold of 0.8 s, so the hit frame
				// comes 1.2 s into the swing; if myPAttTimer is still cooling down, false is
				// returned for that frame, otherwise the cooldown restarts.
				if ( BeforeattTimer> myAnim[melee_animteName].length*0.4f
				    && attackTimer <= myAnim[melee_animteName].length*0.4f )
				{
					if(myPAttTimer <= 0)
					{
						myPAttTimer = myPAttFreq;
					}
					else
					{	
						return false;
					}					
				}	
			}
			else if (Status == D.ESTATUS_SP_ATTACK)
			{
				// Approach phase: each frame the boss moves toward startLocation until it is
				// within 15 of SpAttack3Pos, then turns to the player. If the timer runs out
				// first, canPlaySpAtt is never set and action stays false, so the charge phases
				// below do not run.
				if (movetopointTimer > 0)
				{
					movetopointTimer -= Time.deltaTime;
					action = false;
					float dist = calDistanceFromMeWithPoint(SpAttack3Pos);
					
					if(isInDistance(dist,15))
					{
						movetopointTimer = -1;
						rotateToTarget(PlayerObj);
						
						canPlaySpAtt = true;
					}
					else
					{
						moveToPoint(startLocation,true);
					}
				}
				else if(canPlaySpAtt)
				{
					canPlaySpAtt = false;
					action = true;
					myAnim.CrossFade(spAttack_animteName);
					
					// Widens the box on X for the charge; it goes back to 2 when the charge ends.
					myBox.size = new Vector3(5.0f,myBox.size.y,myBox.size.z);
				}
				if (action)
				{
					// Phase order: the start animation for spAttTimer, then the loop for
					// spAttFinishTimer, then the end animation once.
					if(spAttTimer > 0)
					{
						spAttTimer -= Time.deltaTime;
					}
					else
					{
						isSpAttReady = true;
						if (spAttFinishTimer >0)
						{
							myAnim.CrossFade(MySpAttackLoop);
							spAttFinishTimer -= Time.deltaTime;
						}
						else
						{
							// isSpFinish guards the end step, so the velocity stop, the collider
							// shrink and the end animation happen once per charge.
							if(!isSpFinish)
							{
								//アニメーションダウン
								spAttFinishTimer = -1;
								
								// Velocity is zeroed so the last push does not carry the boss on
								// into the end animation.
								this.gameObject.rigidbody.velocity = Vector3.zero;
								
								myBox.size = new Vector3(2,myBox.size.y,myBox.size.z);
								
								myAnim.CrossFade(MySpAttackFinish);
								isSpFinish = true;
								
							}
						}
						
						// Each time mySAttTimer has run out the boss gets another push, until the
						// end animation starts. Between pushes it returns false.
						if(mySAttTimer <= 0 && !isSpFinish)
						{
							SoundManager.getInstance().PlaySoundEffect("Enemies16b2", this.transform.position);
							
							// The direction is the yaw turned back 90 degrees: at yaw 90, sin(0)=0
							// and cos(0)=1 give (0,0,1). The force scales with mass, so a body of
							// mass 50 gets 70000, and every mass gets the same acceleration of
							// 1400.
							float x = 1.0f * Mathf.Sin( (this.transform.eulerAngles.y-90) * Mathf.Deg2Rad);	
							float z = 1.0f * Mathf.Cos( (this.transform.eulerAngles.y-90) * Mathf.Deg2Rad);
							
							
							Vector3 vec = new Vector3(x,0,z);
							this.gameObject.rigidbody.AddForce(vec* 70000 * this.gameObject.rigidbody.mass / 50);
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
	
	protected override void CollisionFunction(Collision collision)
	{
		MainChar anotherChar = (MainChar) collision.gameObject.GetComponent("MainChar");
		if(anotherChar != null)
		{
			if(Status == D.ESTATUS_SP_ATTACK)
			{
			    Vector3 forceDir = collision.gameObject.transform.position-this.transform.position;
			    forceDir = forceDir.normalized;
			    // The push points from the boss to the player on the ground plane, with Y forced
			    // to -1, so it also drives downward.
			    forceDir = new Vector3(forceDir.x,-1.0f,forceDir.z);
			
		
				// Next(70,130) returns 70 to 129, so damage is 70–129 percent of the base; for
				// example base 100, status 1 and a roll of 85 give 85.
				int dmg = GlobalRes.m_rand.Next(70,130);
		
				int calDmg = (int)( myPhysicalDmg[1] * myStatusDmg *dmg/100);
				if(anotherChar.getHit(forceDir, calDmg,false))
				{
					anotherChar.crushByOther(forceDir, 20.0f);
				}
				
				aiTimer = 0;
				
		    }
		}
		else
		{
			if(collision.gameObject.tag.CompareTo("Enemy") == 0)
			{
				// Only during the charge does the boss damage other enemies it touches, using the
				// same roll and the physical damage at index 1.
				if(Status == D.ESTATUS_SP_ATTACK)
				{
					Enemy anotherEnemy = collision.gameObject.GetComponent<Enemy>();
		
					int dmg = GlobalRes.m_rand.Next(70,130);
		
					int calDmg = (int)( myPhysicalDmg[1] * myStatusDmg *dmg/100);
					anotherEnemy.getHit(true,calDmg ,1,null);
				}
				
		   }
		}
	}
	
	protected virtual void rangeAttack(GameObject targetObj)
	{
		myAnim.CrossFade(range_animteName);
		attackTimer = myAnim[range_animteName].length;
		haveAction = true;
		
		eff2 = EffectManager.getInstance().createEffectAtPoint( "eff-e016-a2",this.transform.position, 2.0f);
				
		if(targetObj.tag=="Player")
		{
			PlayerObj = targetObj;
		}
	}
	
	protected override void attack2Action(GameObject targetObj)
	{
		rangeAttack(targetObj);
	}
	
	protected override void spAttackAction(GameObject targetObj)
	{
		
		// Arms the approach phase, which processAttack counts down first.
		movetopointTimer = GlobalRes.BACK_HOME_TIME;
		isSpFinish = false;
		spAttTimer = myAnim[spAttack_animteName].length;
		spAttFinishTimer = SploopTimer;
		myFinishTimer = myAnim[MySpAttackFinish].length;
		// attackTimer covers every phase; for example, start 1 s, loop 2 s, end 1 s and a
		// BACK_HOME_TIME of 3 give 7 s before thinking resumes.
		attackTimer = myAnim[spAttack_animteName].length + SploopTimer + myAnim[MySpAttackFinish].length +movetopointTimer;
		haveAction = true;
		isSpAttReady = false;
		
		if(targetObj.tag=="Player")
		{
			//オブジェクトを取得する
			PlayerObj = targetObj;
		}
	
	}
	
	
	protected override void attack1Action(GameObject targetObj)
	{
		base.attack1Action(targetObj);
		
		if(targetObj.tag=="Player")
		{
			PlayerObj = targetObj;
			MainChar anotherChar = PlayerObj.GetComponent<MainChar>();
			// The player's position at swing start is stored, so attackPlayer can measure how far
			// the player has moved around the boss.
			attack1Eff();
			//ここではまだダメージを与えない
			oldCharPos = anotherChar.gameObject.transform.position;
		}		
	}
	
	/// <summary>
	/// Melee hit test. The law of cosines on the triangle of the boss, the stored swing-start
	/// position and the current position gives theta, the angle the player has swept around the
	/// boss. Theta must stay under 15 degrees per unit inside Thisradius: at Pre 5.5 the limit is
	/// 60 degrees, at Pre 9 only 7.5. If the player has not moved, the cosine is 1 and theta is 0,
	/// so any distance inside the radius hits.
	/// </summary>
	public void attackPlayer()
	{
		//アニメーションが再生されている間は攻撃判定があり続ける

		if(PlayerObj.tag=="Player")
		{
		   MainChar anotherChar = PlayerObj.GetComponent<MainChar>();
		   Vector3 PlayerPosition = anotherChar.gameObject.transform.position;
		   // The boss position takes the player's Y, so distances are measured at the player's
		   // height.
		   Vector3 myPosition = new Vector3(this.transform.position.x,PlayerPosition.y,this.transform.position.z);
		   
		   
		   float PreToCur = Vector3.Distance(oldCharPos,PlayerPosition);
		   
		   //中心から対象までの距離を求める
		   float Cur = Vector3.Distance(myPosition , oldCharPos);
		   float Pre = Vector3.Distance(myPosition , PlayerPosition);
		   
		   // If Cur or Pre is zero the numerator also becomes zero, Acos gives NaN and the angle
		   // test fails, so there is no hit.
		   float CosTheta = (Cur*Cur + Pre*Pre - PreToCur*PreToCur) / (2*Cur*Pre);
		   
		   
		   float theta = Mathf.Acos(CosTheta) * Mathf.Rad2Deg;

		   if(Thisradius-Pre >= 0 && theta < 15 * (Thisradius-Pre))
		   {
				Vector3 Nvec = PlayerPosition - myPosition;
				Random.seed = (int)System.DateTime.Now.Ticks;
				
				// addStatus(40) is applied only when STAT_BURN is not already active.
				if(!MainCharStat.getInstance().myStatusManager.isStatusActivate(GlobalRes.STAT_BURN))
				{
					anotherChar.addStatus(40);
				}
			
				int dmg = GlobalRes.m_rand.Next(70,130);
		
				int calDmg = (int)( myPhysicalDmg[0] * myStatusDmg *dmg/100);
				if(anotherChar.getHit(Vector3.zero, calDmg, false))
				{
					// Knockback falls off in a straight line: at Pre 5.5 it is 20*4/9.5, about
					// 8.4, and at the edge it is 0.
					anotherChar.crushByOther(Nvec.normalized, 20.0f*(Thisradius-Pre) / Thisradius );
				}
				
		   }
		}
	}
	
	private void attack1Eff()
	{
		// The sweep effect takes the boss's yaw and is parented to it, so it follows the boss.
		eff= EffectManager.getInstance().createEffectAtPoint( "eff-e016-a1",this.transform.position, 2.0f);
		eff.transform.eulerAngles = new Vector3(0,this.transform.eulerAngles.y,0) ;
		eff.transform.parent = this.transform;
	}
	
	private void animationAttEffSpLoop()
	{
		eff= EffectManager.getInstance().createEffectAtPoint( "eff-e016-a3-loop",this.transform.position, SploopTimer);
		eff.transform.eulerAngles = new Vector3(0,this.transform.eulerAngles.y,0) ;
		eff.transform.parent = this.transform;
	}
	
	/// <summary>
	/// Area hit around the boss: a player within att2Radius takes mental damage and a push away; at
	/// 3.5 units the push is 20*3.5/7 = 10.
	/// </summary>
	private void Attack3Damage()
	{
		if(PlayerObj.tag=="Player")
		{
		   MainChar anotherChar = PlayerObj.GetComponent<MainChar>();
		   Vector3 PlayerPosition = anotherChar.gameObject.transform.position;
		   Vector3 myPosition = new Vector3(this.transform.position.x,PlayerPosition.y,this.transform.position.z);
		   
		   //中心から対象までの距離を求める
		   
		   float Pre = Vector3.Distance(myPosition , PlayerPosition);
		  
		   if(att2Radius-Pre >= 0)
		   {			
				Vector3 Nvec = PlayerPosition - myPosition;
				Random.seed = (int)System.DateTime.Now.Ticks;

				int dmg = GlobalRes.m_rand.Next(70,130);
		
				int calDmg = (int)( myMentalDmg[0] * myStatusDmg *dmg/100);
				if(anotherChar.getHit(Vector3.zero, calDmg, false))
				{
					anotherChar.crushByOther(Nvec.normalized, 20.0f*(att2Radius-Pre) / att2Radius );
				}
				

		   }
		}		
	}
	
	void FixedUpdate()
	{
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}
	
	private void playFootStep()
	{
		if(!myAnim.IsPlaying(run_animteName) || !myAnim.IsPlaying("idle")){
			return ;
		}
		// Time.deltaTime inside FixedUpdate returns the fixed step, so the 0.7 s interval is
		// counted in physics time.
		if(playSound > 0)
		{
			playSound -= Time.deltaTime;
		}
		else
		{
			playSound =  0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies13_2", this.transform.position);
		}
	}
}
