/*
 * Crystal golem enemy with a melee swing, a laser range attack and a special animation.
 * processAttack counts attackTimer down and marks one hit frame per attack, each gated by its own
 * cooldown. During the range attack the golem keeps turning to the target, and the damage goes to
 * the GolemLaser. enableLaser and disableLaser switch that laser on and off together with the
 * rotation flags. summonMob spawns one of three mob prefabs while the spawner lists four or fewer
 * enemies.
 */
using UnityEngine;

public class BadAssCrystalGolem : Enemy
{
	
	/// <summary>
	/// Extra time added after the special animation; it stays 0 here, so the special attack lasts
	/// exactly its animation length.
	/// </summary>
	private float spAttTimer = 0;
	
	private float playSound = 0;
	
	private bool isSpAttReady = false;
	
	public  GolemLaser myGLaserClass;
	
	
	/// <summary>
	/// Mob prefabs for summonMob, picked by random slot; a null slot skips the summon.
	/// </summary>
	public GameObject[] myMob = new GameObject[3];
	public Material[] myMat_swing = new Material[2];
	
	// Use this for initialization
	public override void init(bool isFadeIn)
	{
		if(myEnemyID <= 0)
		{
			myEnemyID = 11;
		}
		radius = 2.1f;
		
		myHpBarOffset = new Vector3(-0.6f,4.0f,0);
		
		base.init(isFadeIn);
		
		laserPath = "eff-laser";
		
		melee_animteName = "e006-attack01";
		spAttack_animteName = "e006-attack02";
		range_animteName = "e006-attack03";
		
		bulletScale = 1.2f;
 
		minThinkingTime = 1.8f;
		maxThinkingTime = 2.5f;
		
		laserOffset = new Vector3(0,0.7f,0);
	}
	
	
	//thinkActionは継承先でoverrideして、いろいろいじっているので毎回thinkActionが呼ばれる
    //度に、アニメーションが指定したものに戻されてしまう。そのため継承先でthinkActionを
    //オーバーライドしたら毎回CorssFade( setAnimationForWarp() )を実行するように変更した
	protected override void thinkAction()
	{
		base.thinkAction();
		
		myAnim.CrossFade("idle");
	}
	
	protected override void attack2Action(GameObject targetObj)
	{
		
		myAnim.CrossFade(range_animteName);
		// The same 1.15 s is added to the hit threshold in processAttack, so the two stay in step.
		attackTimer = myAnim[range_animteName].length + 1.15f;
		haveAction = true;
		
		// Laser damage is fixed when the attack starts and passed to the laser; noRotation stops
		// turning until enableLaser clears it.
		mySpAttDmg = (int)(myMentalDmg[0]*myStatusDmg);
		
		myGLaserClass.setDamage(mySpAttDmg,true);
		
		noRotation = true;
		
		
	}
	
	protected override void spAttackAction(GameObject targetObj)
	{
		// Rewinding to 0 restarts the special animation even if it was still playing.
		myAnim[spAttack_animteName].time = 0.0f;
		myAnim.CrossFade(spAttack_animteName);
		attackTimer = myAnim[spAttack_animteName].length + spAttTimer;
		haveAction = true;
	}
	
	protected override bool processAttack()
	{
		if (Status == D.ESTATUS_MELEE_ATTACK ||
            Status == D.ESTATUS_MIDLE_ATTACK ||
			Status == D.ESTATUS_SP_ATTACK)
		{
			float BeforeattTimer = attackTimer;
					
			if (attackTimer> 0)
			{
				attackTimer -= Time.deltaTime;
			}
			else
			{
				startThink();
				// When the attack ends, the body is stopped and any rotation lock is released.
				rigidbody.velocity = Vector3.zero;
				
				if(fixRotation)
				{
					fixRotation = false;
				}
			}
			
			if (Status == D.ESTATUS_MELEE_ATTACK)
			{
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
			else if (Status == D.ESTATUS_MIDLE_ATTACK)
			{
				rotateToTarget(target);
				
				// Example: a 2 s range animation starts the timer at 3.15 and sets the threshold
				// at 1.9+1.15 = 3.05, so the hit frame comes 0.1 s in.
				if( BeforeattTimer > myAnim[range_animteName].length*0.95f + 1.15f
					&& attackTimer <= myAnim[range_animteName].length*0.95f + 1.15f)
				{
					if(myMAttTimer <= 0)
					{
						myMAttTimer = myMAttFreq;
					}
					else
					{
						return false;
					}
				}
			}
			else if (Status == D.ESTATUS_SP_ATTACK)
			{
				
				// The special attack's hit frame is timed from the melee animation's length, at 20
				// percent of it.
				if(BeforeattTimer > myAnim[melee_animteName].length*0.2f
					&& attackTimer <= myAnim[melee_animteName].length*0.2f)
				{
					if(mySAttTimer <= 0)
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
		
		return true;
	}
	
	private void summonMob()
	{
		int mobindex = (GlobalRes.m_rand.Next()) % 3;
		
		// Summons only while the spawner's list holds four or fewer; for an empty slot or a full
		// list the golem goes straight back to fast thinking.
		if(myMob[mobindex] != null && spawnClass.myEnemyList.Count <= 4)
		{
			GameObject tempObj = spawnClass.AddMonster(myMob[mobindex],transform.position,2.7f);
			Enemy temp = tempObj.GetComponent<Enemy>();
			
			if(temp)
			{
				// The summoned mob's start location is the spawner's position, not the golem's.
				temp.setStartLocation(spawnClass.gameObject.transform.position);
			}
		}
		else
		{
			startFastThink();
		}
		
	}
	
	protected override void enableLaser()
	{
		// Rotation is locked while the laser fires; disableLaser reverses both flags.
		fixRotation = true;
		noRotation = false;
		
		myGLaserClass.activateLaser(true);
	}
	
	protected override void disableLaser()
	{
		fixRotation = false;
		noRotation = true;
		
		myGLaserClass.activateLaser(false);
	}
	
	public void SetONRotate()
	{
		noRotation = false;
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
		// Footsteps play only while the run animation is playing, one sound every 0.7 s.
		if(!myAnim.IsPlaying(run_animteName)){
			return ;
		}
		if(playSound > 0)
		{
			playSound -= Time.deltaTime;
		}
		else
		{
			playSound =  0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies046b", this.transform.position);
		}
	}
}
