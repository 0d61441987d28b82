/*
 * Runs a Unity enemy's stats, AI, damage, death and loot. init reads a stat row by myEnemyID,
 * scales it by level and difficulty, and creates the HP bar and name text. process is not a Unity
 * message, so the caller must call it each frame. It handles render culling, debuff multipliers,
 * turning, timers, recovery from hurt and KO, processAI and processAttack. FixedUpdate runs
 * fading, status expiry and damage over time. The AI moves through Status and nextStatus: when
 * aiTimer runs out, processAIDecision picks nextStatus, processAI copies it into Status and runs
 * the matching virtual action, and every damage path ends in handleDie once HP reaches zero.
 */
using UnityEngine;

public class Enemy : MyGameObject
{
	/// <summary>
	/// Set in init to the table level plus 20 per difficulty step plus EnemyLVUPByStage per stage
	/// after the first; valueLeveled and expLeveled scale from it.
	/// </summary>
	public int myLevel;
	/// <summary>
	/// Leveled by valueLeveled in init; a Hulk status multiplies it and updateMaxHP divides it back
	/// out when the status ends.
	/// </summary>
	protected int maxHp;
	/// <summary>
	/// Not clamped at zero by the damage paths, so it can go negative; every damage path calls
	/// handleDie once it is at or below zero.
	/// </summary>
	public int curHp;
	public int myType;				//0 = common, 1 = S, 2 =SS class
	private int myStageLevel;
	private int myGameDifficulty;
	protected Vector3 laserOffset;
	protected bool isAggressive;
	/// <summary>
	/// Table value divided by 50 in init; also the upper edge of band 2 in defineDistance.
	/// </summary>
	public float myDetectRange;
	/// <summary>
	/// Table value divided by 70 in init; leaving this radius around the spawn point sends the
	/// enemy home.
	/// </summary>
	public float myHomeRange;
	protected float myMidRange;
	protected bool isReturnHome;
	/// <summary>
	/// Both entries are leveled in init, but calActualMeleeDamage reads only index 0.
	/// </summary>
	public int[] myPhysicalDmg;
	public int[] myMentalDmg;
	/// <summary>
	/// Table value divided by 60 in init; processAttack loads it into myPAttTimer as the melee
	/// cooldown in seconds, so 120 in the table gives 2 seconds.
	/// </summary>
	public float myPAttFreq;
	public float myMAttFreq;
	public float mySAttFreq;
	protected float myPResist;//each resist will reduce the cuttentDamage we apply on the enemy via this foundular CurrentDmg = dmg*(100-resist)/100
	protected float myMResist;
	public float myOffsetRange;
	/// <summary>
	/// A percentage of maxHp; with a target and this HP or less, processAIDecision sends the enemy
	/// home.
	/// </summary>
	public int myFleeHp;
	public float runSpeed;
	/// <summary>
	/// Unmodified run speed; updateSpeed always recomputes runSpeed from this base, so status
	/// effects never stack on an already modified speed.
	/// </summary>
	public float myOrgSpeed;
	/// <summary>
	/// Starts equal to isAggressive, becomes true whenever getHit runs, and timerControl resets it
	/// to isAggressive when the target is lost. Passive enemies therefore fight back only while the
	/// target timer runs.
	/// </summary>
	protected bool willAggress;
	protected float myMRange;
	protected float myRRange;
	protected float mySRange;
	protected HPBar myHPBar;
	protected float myPAttTimer;	//melee cd
	protected float myMAttTimer;	//range cd
	protected float mySAttTimer;	//sp attack cd
	public int myCurrAnimID;
	public float myCurrAnimDuration;
	public float myAttackCoolDownDuration;
	public float myCurrRotation;
	public float myTargetRotation;
	public float mySavedRotation;
	/// <summary>
	/// Holds an AI_STATUS value; nextStatus is the pending state that processAI copies into Status
	/// once aiTimer reaches zero.
	/// </summary>
	public int Status;
	public int nextStatus;
	public int SpwanID;
	public SpawnPoint spawnClass;
	/// <summary>
	/// Key into EnemyRes and EnemyAIRes; it must be set before init, which reads the stat row with
	/// it.
	/// </summary>
	public int myEnemyID = -1;
	//misc
	protected Vector3 myHpBarOffset;
	protected bool isDie;
	/// <summary>
	/// Set by the first getDieExp call so the kill grants character exp only once.
	/// </summary>
	protected bool isGotDieExp;
	protected Animation myAnim;
	/// <summary>
	/// Body size added to myMRange wherever melee reach is measured.
	/// </summary>
	public float radius = 2;

	//AI CoolDown
	protected float thinkTimer;
	/// <summary>
	/// Starts true so the first processAIDecision runs without a think phase.
	/// </summary>
	protected bool isThinkEnd = true;
	/// <summary>
	/// Set by the attack actions; while true, processAIDecision makes no new choice and the target
	/// timer is paused.
	/// </summary>
	protected bool haveAction;


	/// <summary>
	/// Last damage taken; timerControl clears it, together with the chain values, once dmgPhase
	/// runs out.
	/// </summary>
	public int getDmg;
	/// <summary>
	/// Each damage path sets this to 5 seconds; it marks how long myReDmgRate and myOrgGetDmg stay
	/// available to chain collisions.
	/// </summary>
	protected float dmgPhase;
	/// <summary>
	/// Damage multiplier handed from one knocked enemy to the next on impact; OnCollisionEnter
	/// copies it from the hitting enemy and adds 0.1.
	/// </summary>
	public float myReDmgRate;
	public float myOrgGetDmg;

	//---------------------------------
	public CharacterController myCharController;
	//---------------------------------
	public float aiTimer;
	/// <summary>
	/// Length of the current attack clip; processAttack counts it down to find the strike point and
	/// the end of the attack.
	/// </summary>
	protected float attackTimer;
	//store where this enemy spawn, used by spawnpoint;
	protected Vector3 startLocation;
	
//Animation
	//---------------------------------
	protected string melee_animteName = "attack01";
	protected string range_animteName = "attack01";
	protected string run_animteName   = "run";
	protected string idle_animteName  = "idle";
	protected string hit_animteName   = "hit";
	protected string spAttack_animteName = "attack02";
	protected string ko_animteName = "ko";
	protected string getUp_animteName = "getup";
	//---------------------------------

    //Target
    public GameObject target;
	protected bool enableTargetTimer;
	protected float targetTimer;
	protected float targetLoseTime = 3.0f;

	//AI
	protected int meleeChance;
	protected int spChance;
	protected int rangeChance;
	protected int idleChance;

	//Skill
	protected string bulletPath;
	protected string laserPath;
	protected float bulletScale = 3.0f;
	protected bool isShoot;
	protected int mySpAttDmg;
	protected bool fixRotation;
	protected bool noRotation;
	protected GameObject laserObj;
	protected GameObject biteEff;

	//Drop
	protected float minThinkingTime;
	protected float maxThinkingTime;
	public bool isOnGround = false;
	protected int myItemChance;
	protected int myNumOfDrop;

	//Damage Text
	private FloatingText txtCLass;
	//ui show flag
	protected bool isShow = true;

	//Status
	protected StatusManager myStatusManager = new StatusManager();
	/// <summary>
	/// Indexed by status type minus one, so types 1 to 23 map to slots 0 to 22; updateSpeed,
	/// updateMaxHP and the damage ticks read these values.
	/// </summary>
	protected float[] myStatusValue = new float[23];
	private GameObject[] statusEff = new GameObject[23];
	/// <summary>
	/// Each tick timer counts down 0.5 seconds between poison or burn hits.
	/// </summary>
	protected float myStatusPoisTimer;
	protected float myStatusBurnTimer;
	/// <summary>
	/// Both are 1 unless the magic debuff status is active, when process loads them from
	/// other-setting row 1; getHit multiplies resistance by myStatusDef.
	/// </summary>
	protected float myStatusDef = 1.0f;
	protected float myStatusDmg = 1.0f;

	//critical
	public bool isdmgCritical = false;

	//knockback
	protected float backHomeTimer;
	/// <summary>
	/// Set by setKnockBack; while true, a fast-moving enemy that hits this one starts a chain
	/// knockback even if the hitter is not KO or dead. It is cleared after getting up.
	/// </summary>
	public bool isKnockBackAttacked;
	protected bool canKnockBack = true;
	protected float knockBackTimer;
	/// <summary>
	/// Set to maxThinkingTime after getting up; timerControl does not restore canKnockBack until it
	/// reaches zero.
	/// </summary>
	protected float getUpkBTimer;

	//misc
	protected Color myHitColor = new Color(1, 1, 1, 1);
	protected bool myIsBlockMeleeEffect;
	protected bool myInitFlag;

	//kb gameplay
	private bool isCollisionOn;

	//HP bar
	protected bool myHpDestFlag;

	/// <summary>
	/// Set to 2 on landing and to 0 when leaving terrain.
	/// </summary>
	private float airTimer;
	/// <summary>
	/// Resetting knockBackTimer here clears any knockback left over from a previous life before the
	/// enemy shows again.
	/// </summary>
	public void show(bool isFadeIn)
	{
		knockBackTimer = 0;

		if(isFadeIn)
		startFadeIn();
	}
	
	/// <summary>
	/// init passes 0 for gameDiff, so the difficulty terms in the level and damage formulas stay
	/// zero unless a subclass overrides this.
	/// </summary>
	public virtual void setMonsterStrength(int stageLevel, int gameDiff)
	{
		myStageLevel = stageLevel;
		myGameDifficulty = gameDiff;
	}
	
	/// <summary>
	/// Stores the values that OnCollisionEnter reads from this enemy when it is thrown into
	/// another; getHit calls it with rate 1.0 and the damage just taken.
	/// </summary>
	public void setGetDmg(float dmgRate, float orgdmg)
	{
		myReDmgRate = dmgRate;
		myOrgGetDmg = orgdmg;
	}
	
	/// <summary>
	/// Called by timerControl when dmgPhase expires, so an enemy that was hit long ago no longer
	/// carries damage into a collision.
	/// </summary>
	public void resetGetDmg()
	{
		myReDmgRate = 0.0f;
		myOrgGetDmg = 0;
	}
	
	/// <summary>
	/// Overrides the location that init captured; back-home walking, teleports and out-of-scene
	/// recovery all return here.
	/// </summary>
	public void setStartLocation(Vector3 loc)
	{
		startLocation = loc;
	}
	
	/// <summary>
	/// Hits only the current target; attacktoTarget still checks miss chance, reach and facing
	/// before any damage.
	/// </summary>
	protected virtual void enableMelee()
	{
		if(target == null)
			return;
		
		attacktoTarget(target);
	}

	/// <summary>
	/// Adds a linear bonus per level above 1 and per difficulty step, truncated to int. If
	/// EnemyByLV were 0.1 and difficulty 0, att 100 at level 3 gives a bias of 100*0.2 = 20, so
	/// 120.
	/// </summary>
	protected virtual int valueLeveled(int att) //calculate value by level
	{
		int bias = (int)(att * (GlobalRes.EnemyByLV * (myLevel-1)) + ((float)att * myGameDifficulty * GlobalRes.EnemyByDifficulty));
		int newAtt = att + bias;
		return newAtt;
	}
	
	/// <summary>
	/// Grows exp geometrically with level: if ExpUpByLV were 1.1, exp 50 at level 3 gives 50*1.21 =
	/// 60.5, truncated to 60.
	/// </summary>
	protected virtual int expLeveled(int exp) //calculate value by level
	{	
		int newExp = (int)(exp * Mathf.Pow(GlobalRes.ExpUpByLV,myLevel-1));
		return newExp;
	}
	
	/// <summary>
	/// Each difficulty step adds 10 percent: a chance of 30 at difficulty 5 becomes 30*1.5 = 45.
	/// </summary>
	protected virtual int aiChanceLeveled(int aiChance) //calculate by difficulty
	{
		return (int)(aiChance*(1+(myGameDifficulty/10.0f)));
	}
	
	/// <summary>
	/// The order matters. Strength is set before the table row is leveled, the HP bar exists before
	/// the name text is placed on it, and the parameterless init hook runs before show.
	/// startLocation is captured only after that hook, so any move the hook makes becomes the home
	/// point.
	/// </summary>
	public virtual void init(bool isFadeIn)
	{
		setMonsterStrength(Game.getInstance().myGameStage,0);
		EnemyRes.Enemy_INFO info = EnemyRes.getInstance().getEnemyInfo(myEnemyID); 
		
		myPhysicalDmg = new int[2];
		myMentalDmg = new int[2];
		
		if (info!=null)
		{
			myType = info.myType;
			// With stage 3 and difficulty 0, table level 5 becomes 5 + 2*EnemyLVUPByStage.
			myLevel = info.myLevel + (myGameDifficulty*20) + (myStageLevel-1)*GlobalRes.EnemyLVUPByStage;
			maxHp = curHp = (valueLeveled(info.myHP));
			willAggress = isAggressive = info.isAggressive;
			// Table distances are scaled into world units: ranges are divided by 50 and the home
			// range by 70, so a detect value of 500 becomes 10.
			myDetectRange = info.myDetectRange/50.0f;
			myHomeRange = info.myHomeRange/70.0f;
			myOffsetRange = info.myOffsetRange/50.0f;
			for (int i =0; i<2; i++)
			{
				myPhysicalDmg[i] = (valueLeveled(info.myPhysicalDmg[i]));
				myMentalDmg[i] = (valueLeveled(info.myMentalDmg[i]));
			}
			// Frequencies are divided by 60 to get cooldown seconds, which timerControl counts
			// down with Time.deltaTime.
			myPAttFreq = info.myPAttFreq/60.0f;
			myMAttFreq = info.myMAttFreq/60.0f;
			mySAttFreq = info.mySAttFreq/60.0f;
			myItemChance = info.itemChance;
			
			myPResist = info.myPResist;
			myMResist = info.myMResist;
			myMRange = info.myMRange/50.0f;
			myRRange = info.myRRange/50.0f;
			mySRange = info.mySRange/50.0f;
			myOrgSpeed = runSpeed = info.myRunSpeed;
			myFleeHp = info.fleeHp;
			myNumOfDrop = info.myNumOfDrop;
			// Heavier enemies gain more mass, so the same knockback force moves them less.
			rigidbody.mass = info.myWeight;
		}
		
		myPAttTimer = myMAttTimer = mySAttTimer = 0;
		
		myAnim = (Animation)gameObject.GetComponent("Animation");
		
		// Plays the hit clip faster, which also shortens the HURT time: runHurt sets aiTimer from
		// the clip length.
		animation[hit_animteName].speed = 1.4f;
		
		GameObject hpBarObject;
		if(myType == 2)
			hpBarObject = GeneralResourceManager.getInstance().getBillBoardObject("HPBarM");
		else
			hpBarObject = GeneralResourceManager.getInstance().getBillBoardObject("HPBar");
		
		GameObject hpBarObj = (GameObject)Instantiate(hpBarObject, transform.position, Quaternion.identity);
		myHPBar = hpBarObj.GetComponent<HPBar>();
		// Height is scaled by (myType+1)/3: common bars are a third as tall, S class two thirds,
		// SS class full height.
		hpBarObj.transform.localScale = new Vector3(hpBarObj.transform.localScale.x, hpBarObj.transform.localScale.y*((myType+1)/3.0f), hpBarObj.transform.localScale.z);
		myHPBar.init();
		// myHpBarOffset is read here, so a subclass has to set it before init runs.
		myHPBar.attachTarget(gameObject, myHpBarOffset);
		
		// The game setting decides the starting visibility; processAIHPbarText later switches it
		// by distance for non-boss enemies.
		isShow = Game.getInstance().myVal_EnemyHPFlag;
		
		myHPBar.updateVisble(isShow);
		
		GameObject txtObject =  GeneralResourceManager.getInstance().getBillBoardObject("TextInfo");
		GameObject txtObj = (GameObject)Instantiate(txtObject, hpBarObj.transform.position, Quaternion.identity);
		txtCLass = txtObj.GetComponent<FloatingText>();
		txtCLass.init();
		txtCLass.setText(info.myName);
		
		float txtOffset = -0f;
		if(myType == 0)//common
		{
			txtCLass.setColor(new Color(0,1,0,1));
			txtOffset = -0.0f;
		}
		else if(myType == 1)//S class
		{
			txtCLass.setColor(new Color(1,0,0,1));
			txtOffset = -0.0f;
		}
		else if(myType == 2)//SS class
		{
			txtCLass.setColor(new Color(1,0,1,1));
			txtOffset = -0.0f;
		}
		
		txtObj.transform.position = hpBarObj.transform.position + new Vector3(0.5f,txtOffset,0) ;
		
		txtObj.transform.eulerAngles = new Vector3(180,0,-90);
		
		// Parenting the name text to the bar means destroying the bar in DestroyHpBar or deinit
		// removes the text with it.
		txtObj.transform.parent = hpBarObj.transform;
		
		myCharController = gameObject.GetComponent<CharacterController>();
		
		// Starts the enemy facing a random angle between -PI/2 and PI/2.
		float rot = (float)(GlobalRes.m_rand.NextDouble() * Mathf.PI - Mathf.PI/2);
		initRotation(rot);
		this.isShoot = false;
		
		// The parameterless init is the subclass hook; it runs after the base stats and UI exist
		// but before fade-in and before startLocation is captured.
		this.init();
		
		this.show(isFadeIn);
		
		startLocation = transform.position;
		
		myStatusManager.init();
		// Marks that init has finished; nothing else in this class reads it.
		myInitFlag = true;
	}
	
	public void HPBarProcess()//process hpbar early than other gameobject, so do something delayed by one frame will work
	{
		if(myHpDestFlag)
			return;
		
			myHPBar.process();
	}
	/// <summary>
	/// Current and target rotation start equal, so processRotate does not turn the enemy until a
	/// new target rotation is set.
	/// </summary>
	protected void initRotation(float rot)
	{	
		myCurrRotation = boundRotation(rot);
		myTargetRotation = boundRotation(rot);
		
		gameObject.transform.RotateAround(new Vector3(0, 1, 0), rot);
		mySavedRotation = rot;
	}
	/// <summary>
	/// Removes whole turns, then wraps the remainder into -PI to PI. Examples: 7.0 loses one 2PI
	/// turn and becomes 0.717; 4.0 has no whole turn but is above PI, so it becomes -2.283; -4.0
	/// becomes 2.283.
	/// </summary>
	protected float boundRotation(float rotation)
	{
		float base_rotation = Mathf.Floor(Mathf.Abs(rotation/(Mathf.PI*2)));
		float bounded_rotation;
		
		if (rotation > 0)
			bounded_rotation = rotation - (base_rotation*Mathf.PI*2);
		else
			bounded_rotation = rotation + (base_rotation*Mathf.PI*2);
		
		if(bounded_rotation > Mathf.PI)
			bounded_rotation = bounded_rotation - Mathf.PI*2;
		else if (bounded_rotation < -Mathf.PI)//-180
			bounded_rotation = bounded_rotation + Mathf.PI*2;
		
		return bounded_rotation;
	}
	
	/// <summary>
	/// Leaving terrain marks the enemy airborne, which stops movement and hurt or KO recovery until
	/// it lands again.
	/// </summary>
	private void OnCollisionExit(Collision collision)
	{	
		if (collision.gameObject.tag == "Terrain")
		{
			isOnGround = false;
			this.airTimer = 0;
		}
		
		if (collision.gameObject.tag == "Enemy")
		{
			if(isCollisionOn)
			{
				// The horizontal speed of a chain-knocked enemy gets a single 1.3x boost as it
				// separates from the enemy that hit it; isCollisionOn makes sure it happens once.
				rigidbody.velocity = new Vector3(rigidbody.velocity.x*1.3f , rigidbody.velocity.y, rigidbody.velocity.z*1.3f) ;
				isCollisionOn = false;
			}
		}
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		// Props and obstacles count as ground on contact, but only leaving terrain clears
		// isOnGround.
		if (collision.gameObject.tag == "Terrain" || collision.gameObject.tag == "Props" || collision.gameObject.tag == "Obstacle")
		{
			isOnGround = true;
			this.airTimer = 2;
		}
		
		if(MainChar.getInstance() == null)
			return;  
		
		if(isDie || myFadeFlag)
			return;
		
		// Chain knockback: another enemy moving faster than 5 units per second that is KO or dead,
		// or any such hit while this enemy is already knocked back, damages and knocks this one.
		if (collision.gameObject.tag == "Enemy")
		{
		    Enemy enemyClass= collision.gameObject.GetComponent<Enemy>();
			
			if(enemyClass != null)
			{
				Vector3 vel = enemyClass.rigidbody.velocity;
				if(vel.magnitude > 5)
				{
					if(enemyClass.Status == (int)AI_STATUS.KO || enemyClass.Status == (int)AI_STATUS.DIE || isKnockBackAttacked == true)
					{
						bool retValue = false;
						int inputIndex = 0;					
						isCollisionOn = true;
						
						// forceDir points against the incoming enemy's travel and pushes it back
						// with 3000 force. That is below the 50000 threshold in addForceToMe, so
						// the bounce does not flag the hitter for knockback.
						Vector3 forceDir = -enemyClass.rigidbody.velocity.normalized;
						float rate = 1.0f;
						// Combo skill level adds a rebound bonus to the chain damage taken from
						// the char's stat table.
						if(MainChar.getInstance().skillCMLV > 0)
							rate = 1.0f+(MainChar.getInstance().myCharStat.skillComboManiacRebounce[MainChar.getInstance().skillCMLV]);
						
							// Chain damage grows by 0.1 per hop. If the hitter took 200 through
							// getHit, its rate is 1.0 and its base 200, so this enemy takes
							// 200*1.1 = 220 before resistance and skill factors. getHit then
							// stores rate 1.0 and base 220, so the next hop gives 242.
							setGetDmg(enemyClass.myReDmgRate, enemyClass.myOrgGetDmg);
							myReDmgRate += 0.1f;
							
						retValue = getHit(true, (int)(enemyClass.myOrgGetDmg * myReDmgRate * MainChar.getInstance().myCharStat.skillButterflyEffect * rate), 1, enemyClass.target);
						
						if(canKnockBack)
						{
							canKnockBack = true;
							runKnockBack();
						}

						// The knockback flag is set even when canKnockBack is false, so this enemy
						// can keep the chain going.
						setKnockBack();
						
						enemyClass.addForceToMe(forceDir * 3000);
						
						SoundManager.getInstance().PlaySoundEffect("Melee07",transform.position);
						
						if(!isDie)
							playerGainExp(enemyClass.gameObject.transform.position);
					}
				}
			}
			else
				Debug.Log("NO CLass");
		}

		
		// The subclass hook runs only for collisions that get past the early returns: it is
		// skipped while no main char exists or this enemy is dying or fading.
		CollisionFunction(collision);
	}
	
	/// <summary>
	/// Grants exp only once this enemy is at or below zero HP and has a target. Helm and armor each
	/// get half the weapon exp, rounded down: 25 gives 12 each.
	/// </summary>
	protected virtual void playerGainExp(Vector3 pos)
	{
		if(target == null)
			return;
		
		if(curHp <= 0)
		{
			int exp = getDieExp();
			if(exp > 0)
				Game.getInstance().setFloatMessage(exp + " Exp", (pos + new Vector3(0,1.5f,0)), new Color(1,0.9f,0,1),GlobalRes.FONT_SIZE);
			MainChar.getInstance().myCharStat.addExp(exp);
			int wExp = (int)(getWeaponExp() * MainCharStat.getInstance().skillFastLearner);
			MainChar.getInstance().myWeapon.gainExp(wExp);
			MainChar.getInstance().getEqItemList()[UIInventory.UI_HELM].gainExp(wExp/2);
			MainChar.getInstance().getEqItemList()[UIInventory.UI_ARMOR].gainExp(wExp/2);
		}
	}

	protected virtual void CollisionFunction(Collision collision)
	{}
	
	/// <summary>
	/// The flag guards against a second Destroy; HPBarProcess and deinit check it too.
	/// </summary>
	public void DestroyHpBar()
	{
		if(myHpDestFlag)
			return;
		
		myHpDestFlag = true;
		Destroy(myHPBar.gameObject);
	}
	/// <summary>
	/// Weapons at or below the enemy's level get full exp; higher ones get a share of
	/// enemyLevel/weaponLevel. Exp 100 from a level 10 enemy with a level 20 weapon gives 50.
	/// </summary>
	public int getWeaponExp()
	{
		int newExp = 0;
		EnemyRes.Enemy_INFO info = EnemyRes.getInstance().getEnemyInfo(myEnemyID);
		int orgExp = expLeveled(info.myExp);
		int bias = (int)(MainChar.getInstance().myWeapon.myLevel) - myLevel; 
		
		if(bias <= 0)
			return orgExp;
		
		newExp = (int)(orgExp * (myLevel / (float)MainChar.getInstance().myWeapon.myLevel));
		
		return newExp;
	}
	
	/// <summary>
	/// Same scaling as getWeaponExp but against the character level. Any call after the first
	/// returns 0.
	/// </summary>
	public int getDieExp()
	{
		if(isGotDieExp)
			return 0;
		isGotDieExp = true;
		
		int newExp = 0;
		EnemyRes.Enemy_INFO info = EnemyRes.getInstance().getEnemyInfo(myEnemyID);
		int orgExp = expLeveled(info.myExp);
		int bias = (int)(MainCharStat.getInstance().myLevel) - myLevel; 
		
		if(bias <= 0)
			return orgExp;
		
		newExp = (int)(orgExp * (myLevel / (float)MainCharStat.getInstance().myLevel));
		
		return newExp;
	}
	
	/// <summary>
	/// Rewinds each attack clip that exists, so the next attack starts from its first frame and not
	/// mid-swing.
	/// </summary>
	protected virtual void resetAttAnimate()
	{
		if(myAnim.animation[melee_animteName] != null)
			myAnim.animation[melee_animteName].time = 0;
		
		if(myAnim.animation[range_animteName] != null)
			myAnim.animation[range_animteName].time = 0;
		
		if(myAnim.animation[spAttack_animteName] != null)
			myAnim.animation[spAttack_animteName].time = 0;		
	}
	
	/// <summary>
	/// A KO starts only when the KO clip is at time 0. aiTimer is set to the clip length, and
	/// process moves the enemy to GETUP once that time passes on the ground.
	/// </summary>
	protected virtual void runKnockBack()
	{
		if(isDie)
			return;
		if(canKnockBack == false)
			return;
		if(animation[ko_animteName].time == 0)
		{
			if(melee_animteName != null)
				myAnim.animation[melee_animteName].time = 0;
			myAnim.animation[ko_animteName].time = 0;
			aiTimer = myAnim.animation[ko_animteName].length;
			myAnim.animation[ko_animteName].wrapMode = WrapMode.Once;
			myAnim.CrossFade(ko_animteName);
			Status = (int)AI_STATUS.KO;
			nextStatus = (int)AI_STATUS.GETUP;
		}
	}
	
	/// <summary>
	/// Stop before Play restarts the hit clip even when it is already playing. process leaves HURT
	/// through startFastThink once aiTimer runs out and the enemy is grounded.
	/// </summary>
	protected virtual void runHurt()
	{
		if(isDie)
			return;
		
		if(melee_animteName != null)
			myAnim.animation[melee_animteName].time = 0;
		aiTimer = myAnim.animation[hit_animteName].length;
		myAnim.animation[hit_animteName].wrapMode = WrapMode.Once;
		myAnim.Stop();
		myAnim.Play(hit_animteName);
		Status = (int)AI_STATUS.HURT;
		disableLaser();
	}
	
	/// <summary>
	/// Unlike runHitAnimate, this always staggers unless melee effects are blocked; there is no
	/// knockback or damage threshold.
	/// </summary>
	public virtual void runHurtAnimate()
	{
		if(myIsBlockMeleeEffect)
			return;
		
		runHurt();
		resetAttAnimate();
	}
	
	/// <summary>
	/// Staggers on a knockback hit, or when one hit takes at least 20 percent of maxHp. With maxHp
	/// 1000, a 200 hit causes HURT and a 199 hit does not. Either case clears the rotation locks
	/// and the attack effects.
	/// </summary>
	public virtual void runHitAnimate(bool isKnockBack, int reduceDmg)
	{
		if(isBlockMeleeEffect())
			return;
		
		bool showHurtEffect = false;
		if(isKnockBack)
		{
			runKnockBack();
			resetAttAnimate();
			showHurtEffect = true;
			noRotation = false;
			fixRotation = false;
			disableLaser();
		}
		else if(reduceDmg >=  maxHp*0.2f)//20%
		{
			runHurt();
			resetAttAnimate();
			showHurtEffect = true;
			noRotation = false;
			fixRotation = false;
		}
		
		if(showHurtEffect)
		{
			cancelEffect();
		}
	}
	
	/// <summary>
	/// Removes the laser and bite effects still running, so an interrupted attack leaves nothing in
	/// the scene.
	/// </summary>
	protected virtual void cancelEffect()
	{
		if(laserObj != null)
		{
			Destroy(laserObj);
			laserObj = null;
		}
		if(biteEff != null)
		{
			EffectManager.getInstance().removeEff(biteEff);
			biteEff = null;
		}
	}
	
	/// <summary>
	/// Ignores myIsBlockMeleeEffect and stops only for the DIE status.
	/// </summary>
	public virtual void forceHitAnimation()
	{
		if(Status == (int)AI_STATUS.DIE)
			return;
		runHurt();
		resetAttAnimate();
		if(laserObj != null)
		{
			Destroy(laserObj);
			laserObj = null;
		}
		if(biteEff != null)
		{
			EffectManager.getInstance().removeEff(biteEff);
			biteEff = null;
		}
	}
	
	/// <summary>
	/// Does nothing while status 12 is active, and clamps HP to 0..maxHp. The text shows the
	/// requested amount, not the amount gained: healing 100 at 950/1000 shows 100 but adds 50.
	/// </summary>
	protected virtual void heal(int val)
	{
		if(myStatusManager.isStatusActivate(12))
			return;
		
		curHp += val;
		curHp = Mathf.Max(curHp, 0);
		curHp = Mathf.Min(curHp, maxHp);
		EffectManager.getInstance().createDamageText(myHPBar.gameObject.transform.position + new Vector3(0,0,0), val, gameObject,isdmgCritical,new Color(0,1,0,1));
	}

	/// <summary>
	/// Returns false without effect while dying, fading or in DIE. Resistance is scaled by
	/// myStatusDef before finalCalculatedDamage. Example: 200 physical damage against 25 resistance
	/// gives 150, and an enemy in KO or GETUP takes 75 with no stagger. Returns true whenever
	/// damage was applied.
	/// </summary>
	public virtual bool getHit(bool willknockBack, int dmg, int attackType, GameObject attacker)
	{	
		if(isDie || myFadeFlag)
			return false;
		
		if(Status == (int)AI_STATUS.DIE)
			return false;

		bool isKnockBack = willknockBack;
		
		int currentDmg = dmg;
		float resist = 0;
		if(attackType == GlobalRes.PRO_PHYSIC)
			resist = myPResist * myStatusDef;
		else
			resist = myMResist * myStatusDef;

		// Any hit makes even a passive enemy aggressive until its target timer runs out.
		willAggress = true;
		currentDmg = finalCalculatedDamage(dmg, resist);
		// Under the main char's stealth status this clears the target instead of setting the
		// attacker.
		setTarget(attacker);
		
		// if enemy already get KOed, then should not be able to get stunned
		if(Status == (int)AI_STATUS.KO || Status == (int)AI_STATUS.GETUP)
		{
			currentDmg = currentDmg / 2;
			isKnockBack = false;
		}
		else
			runHitAnimate(isKnockBack, currentDmg);
		
		getDmg = currentDmg;
		curHp -= currentDmg;
		
		// Records this hit as the base for chain collisions over the next 5 seconds of dmgPhase.
		setGetDmg(1.0f, currentDmg);
		
		dmgPhase = 5.0f;
		updateHPBar();
		
		if (currentDmg > MainCharStat.getInstance().myMaxDmg)
			MainCharStat.getInstance().myMaxDmg = currentDmg;
		
		EffectManager.getInstance().createDamageText(myHPBar.gameObject.transform.position + new Vector3(0,0,0), currentDmg, gameObject, isdmgCritical,myHitColor);
		// The critical flag covers only the hit it was set for.
		isdmgCritical = false;
		// The combo counter goes up only when an attacker is given.
		if(attacker)
		Game.getInstance().addComboCount(1);
		if(curHp <= 0)
		{
			handleDie();
		}
		return true;
	}
	
	/// <summary>
	/// Damage over time ignores myStatusDef, sets no target, plays no animation and adds no combo.
	/// StatusDamageAddOn runs even when this tick killed the enemy.
	/// </summary>
	public virtual void statusDamage(int dmg,Color txtColor, int attackType)
	{
		if(isDie)
			return;
		
		float resist = 0;
		if(attackType == GlobalRes.PRO_PHYSIC)
			resist = myPResist;
		else
			resist = myMResist;
		int currentDmg = finalCalculatedDamage(dmg, resist);
		
		getDmg = currentDmg;
		curHp -= currentDmg;
		
		dmgPhase = 5.0f;
		updateHPBar();
		
		EffectManager.getInstance().createDamageText(myHPBar.gameObject.transform.position + new Vector3(0,0,0), currentDmg, gameObject, isdmgCritical,txtColor);
		isdmgCritical = false;
		if(curHp <= 0)
		{
			handleDie();
		}
		
		StatusDamageAddOn();
	}
	
	/// <summary>
	/// Applies resistance and death like getHit, but skips the fade check's animation, targeting
	/// and combo; its damage text is always shown as critical.
	/// </summary>
	public virtual bool forceHit(int dmg, int attackType)
	{
		if(isDie || myFadeFlag)
			return false;
		
		float resist = 0;
		if(attackType == GlobalRes.PRO_PHYSIC)
			resist = myPResist;
		else
			resist = myMResist;
		int currentDmg = finalCalculatedDamage(dmg, resist);
		
		getDmg = currentDmg;
		curHp -= currentDmg;
		
		dmgPhase = 5.0f;
		updateHPBar();
		
		EffectManager.getInstance().createDamageText(myHPBar.gameObject.transform.position + new Vector3(0,0,0), currentDmg, gameObject, true,myHitColor);
		isdmgCritical = false;
		if(curHp <= 0)
		{
			handleDie();
		}
		
		return true;
	}
	
	protected virtual void getHitEvent()
	{}
	
	/// <summary>
	/// Each call restarts the loss timer at targetLoseTime, 3 seconds, so repeated hits or
	/// detections keep the lock.
	/// </summary>
	public virtual void setTarget(GameObject obj)
	{
		if(MainChar.getInstance().myCharStat.myStatusManager.isStatusActivate((int)EFFECT_STATUS.ST_ACTIVE_STEALTH))
		{
			target = null;
			return;
		}
		
		target = obj;
		targetTimer = targetLoseTime;
		enableTargetTimer = true;
	}
	
	/// <summary>
	/// At least 1 damage gets through before the invincibility flag is applied. Damage 1 against 90
	/// resistance is 0.1, truncated to 0 and raised to 1. Resistance above 100 also ends at 1.
	/// Invincibility multiplies the result by 0.
	/// </summary>
	protected virtual int finalCalculatedDamage(int dmg, float resist)
	{
		int flag = 1;
		if(myStatusManager.isStatusActivate((int)TARGET_STATUS.INVINCIBLE))
			flag = 0;
		return (int)(Mathf.Max((int)((dmg*(100 -resist))/100.0f), 1)) * flag;
	}
	
	public void updateHPBar()
	{
		if(myHPBar != null)
		{
			// For example 250 of 1000 HP gives a fill ratio of 0.25.
			float ratio = (float)curHp/(float)maxHp;
			myHPBar.setHPBar(ratio);
		}
	}
	
	/// <summary>
	/// Turns toward myTargetRotation at ROTATION_SPEED times a factor: 0.5 normally, 0.2 with
	/// fixRotation, 0 with noRotation, which is checked last and wins. Only HURT reaches the
	/// face-the-target branch, since KO and GETUP return above.
	/// </summary>
	public virtual void processRotate()
	{
		if(Status == (int)AI_STATUS.GETUP || Status == (int)AI_STATUS.KO)
			return;
		
		float rotationFactor = 0.5f;
		if(fixRotation)
			rotationFactor = 0.2f;
		if(noRotation)
			rotationFactor = 0;
		
		{	
			// when hurt, enemy always facing target
			if((Status == (int)AI_STATUS.HURT || Status == (int)AI_STATUS.KO) && target != null)
			{	
				transform.LookAt(new Vector3(target.transform.position.x, transform.position.y,  target.transform.position.z));
				// Converts the LookAt yaw into the radian convention used here, heading plus PI/2,
				// and applies the same quarter turn to the transform.
				myTargetRotation = myCurrRotation = transform.rotation.eulerAngles.y * Mathf.Deg2Rad + Mathf.PI / 2;
				mySavedRotation = myTargetRotation;
				transform.RotateAround(new Vector3(0, 1, 0), Mathf.PI/2);
			}
			else
			{
				// Bounding the difference makes the enemy turn the short way: from 3.0 to -3.0 the
				// raw difference is -6.0, bounded to 0.283, so it turns in the positive direction.
				float dif = boundRotation(myTargetRotation - myCurrRotation);
				
				if(Mathf.Abs(dif) > 0)
				{
					float diff = GlobalRes.ROTATION_SPEED*rotationFactor;
					
					if(dif > 0)
					{
						// Min and Max cap the step at the remaining difference, so a fast turn
						// never overshoots the target.
						myCurrRotation = Mathf.Min(myCurrRotation + diff*Time.deltaTime, myCurrRotation + dif);
					}
					else
					{
						myCurrRotation = Mathf.Max(myCurrRotation - diff*Time.deltaTime, myCurrRotation + dif);
					}
					
					myCurrRotation = boundRotation(myCurrRotation);
					// The transform is rebuilt from myCurrRotation every frame instead of being
					// rotated step by step.
					gameObject.transform.rotation = new Quaternion(0,0,0,0);
					
					gameObject.transform.RotateAround(new Vector3(0, 1, 0), myCurrRotation);
				}
			}
		}
	}
	
	public float getTargetRotationByVelocty()
	{
		Vector3 finalVelocity = gameObject.rigidbody.velocity;
		// Velocity (0,0,1) gives atan2(0,1) = 0, so the heading is PI/2.
		float newTargetRotation = (float)(Mathf.PI / 2 + Mathf.Atan2(finalVelocity.x, finalVelocity.z));
		
		//change target rotation
		if(finalVelocity.magnitude > 0.5f)
			return boundRotation(newTargetRotation);
		else
			return myTargetRotation;
	}
	
	public void setTargetRotation(float targetRotation)
	{
		myTargetRotation = targetRotation;
	}

	public bool getCanKnockBack()
	{
		return canKnockBack;
	}

	/// <summary>
	/// Each step here depends on the one before. Render culling, debuff multipliers and rotation
	/// run first. Timers tick before the grounded recovery checks, and processAI runs before
	/// processAttack, so attacks see this frame's Status.
	/// </summary>
	public virtual void process()
	{		
		if(isDie)
		{
			return;
		}
		
		if(MainChar.getInstance()==null)
			return;
		
		float dist = Vector3.Distance(transform.position, MainChar.getInstance().gameObject.transform.position);
		// dist larger then larger one with 20.0f
		{
			// Culling distance is at least 20: with a detect range of 10, the enemy stops
			// rendering beyond 20 units from the main char.
			float largerDetectRange = Mathf.Max(myDetectRange, 20.0f);
			if(!(isInDistance(dist, largerDetectRange)))
				setRender(false);

			else
				setRender(true);
		}
		
		
		checkOutScene();
		if(myStatusManager.isStatusActivate((int)EFFECT_STATUS.ST_MAGIC_DEBUFF))
		{
			otherSettingRes.OtherSetting_INFO info = otherSettingRes.getInstance().getOtherSettingInfo(1);
			myStatusDef = info.myStatusDef;
			myStatusDmg = info.myStatusDmg;
		}
		else
		{
			myStatusDef = 1;
			myStatusDmg = 1;
		}
		
		
		if(myHPBar != null)
			myHPBar.process();

		
			if(gameObject.rigidbody.velocity.magnitude > 1)
				setTargetRotation(mySavedRotation);
			else
				setTargetRotation(mySavedRotation);
			
		
		processRotate();
		
		timerControl();
		
		updateHPBar();
		

		
		//state after aerial attack
		if(isOnGround)
		{
			
			// Hurt, KO and getup recovery move on only while grounded, so an airborne enemy stays
			// in its state until it lands.
			if(Status == (int)AI_STATUS.HURT)
			{
				if(aiTimer <= 0)
				{
					animation[hit_animteName].time = 0;
					startFastThink();
				}
			}
			else if(Status == (int)AI_STATUS.KO)
			{
				if(aiTimer <= 0)
				{
					// Mirrors getupEvent: KO moves to GETUP and aiTimer takes the getup clip's
					// length.
					Status = (int)AI_STATUS.GETUP;
					myAnim.CrossFade(getUp_animteName);
					aiTimer = animation[getUp_animteName].length;
				}
			}
			else if(Status == (int)AI_STATUS.GETUP)
			{
				if(aiTimer <= 0)
				{
					startFastThink();
					// Knockback stays locked for maxThinkingTime after standing up, through
					// getUpkBTimer in timerControl.
					getUpkBTimer = maxThinkingTime;
					isKnockBackAttacked = false;
				}
			}
					
		}

		processAI();
		
		//attack behavior
		processAttack();
	}
	protected virtual void getupEvent()
	{
		Status = (int)AI_STATUS.GETUP;
		myAnim.CrossFade(getUp_animteName);
		aiTimer = animation[getUp_animteName].length;
	}
	/////////////////////Timer Control
	protected virtual void timerControl()
	{
		///////target Timer
		if(targetTimer > 0.0f)
		{
			// The target timer pauses while an attack is running, so an enemy never drops its
			// target mid-attack. Once the timer is spent, the target is cleared and aggression
			// returns to the enemy's default.
			if(enableTargetTimer && !haveAction)
			{
				targetTimer -= Time.deltaTime;
			}
		}
		else
		{
			if(target)
			{
				target = null;
				enableTargetTimer = false;
				willAggress = isAggressive;
			}
		}
		
		// Cooldowns stop as soon as they reach zero or below; decideAttack treats zero or below as
		// ready.
		if(myPAttTimer > 0)
			myPAttTimer -= Time.deltaTime;
		if(myMAttTimer > 0)
			myMAttTimer -= Time.deltaTime;
		if(mySAttTimer > 0)
			mySAttTimer -= Time.deltaTime;
		
		if(dmgPhase > 0)
		{
			dmgPhase -= Time.deltaTime;
		}
		else
		{
			if(getDmg != 0)
			{
				getDmg = 0;
				resetGetDmg();
			}
		}
		
		if(getUpkBTimer > 0)
		{
			getUpkBTimer -= Time.deltaTime;
		}
		else
		{
			getUpkBTimer = 0;
			// canKnockBack comes back only after the lockout and while not in KO or GETUP.
			if(Status != (int)AI_STATUS.KO && Status != (int)AI_STATUS.GETUP)
			{
				canKnockBack = true;
			}
		}
	}
	
	/// <summary>
	/// Within 2.5 units of home the enemy idles at once; farther away it switches to BACK_HOME
	/// after changeAIStatus's random delay.
	/// </summary>
	protected virtual void backhomeAI(float distance)
	{
		if(isInDistance(distance, 2.5f))
		{
			changeAIStatusImmediate((int)AI_STATUS.IDLE);
		}
		else
			changeAIStatus((int)AI_STATUS.BACK_HOME);
	}
	
	public void processAIHPbarText()
	{
		if(Status == (int)AI_STATUS.DIE)
			return;
		// The distance is truncated to an int: 4.9 shows the bar, 5.9 hides it. From 30 up the
		// current visibility is left as it is, and bosses are never switched.
		int distance = (int)Vector3.Distance(gameObject.transform.position, MainChar.getInstance().gameObject.transform.position);
	
		if(distance >= 30)
			return;
		
		if(myType == 2)
			return;
		
		if(distance >= 5)
		{
			EnableHPBar(false);
		}
		else
		{
			EnableHPBar(true);
		}
	}
	
	/// <summary>
	/// The name text always follows the request; the HP bar follows only while setHPBarVisble has
	/// not turned it off.
	/// </summary>
	public void EnableHPBar(bool enable)
	{
		txtCLass.setVisible(enable);
		if(isShowHpbarFlag)
		myHPBar.updateVisble(enable);
	}
	
	/// <summary>
	/// Runs only after thinking has ended and no attack is in progress. charDist is the distance to
	/// startLocation. The spawn distance uses the SpawnPoint object when one is set, and
	/// startLocation otherwise.
	/// </summary>
	protected virtual void processAIDecision()
	{
		if(Status == (int)AI_STATUS.DIE)
			return;
		
		if(isThinkEnd && !haveAction)
		{
			// distance from spawnpoint
			float selfDistanceFromSpwan = 0;
			if(spawnClass)
				selfDistanceFromSpwan = calDistanceFromMe(spawnClass.gameObject);
			else
				selfDistanceFromSpwan = calDistanceFromMeWithPoint(startLocation);
	
			float selfDistance = 0;
			
			// distance from start location
			float charDist = calDistanceFromMeWithPoint(startLocation);
			// A homeward enemy without a target keeps going until it is within 2.5 units of
			// startLocation.
			if(Status == (int)AI_STATUS.BACK_HOME && target == null)
			{
				if(isInDistance(charDist,2.5f))
					changeAIStatusImmediate((int)AI_STATUS.IDLE);
				else	
					backhomeAI(charDist);
				return;
			}

			if (MainChar.getInstance().myCharStat.myStatusManager.isStatusActivate((int)EFFECT_STATUS.ST_ACTIVE_STEALTH))
			{
				target = null;
			}
			
			if(target)//lock on target
			{
          		selfDistance = calDistanceFromMe(target);
    			
				// With a target but no aggression, no new decision is made here.
				if(willAggress)
				{
					if (isHpLowerPercentage(myFleeHp))
					{
						backhomeAI(charDist);
						backHomeTimer = GlobalRes.BACK_HOME_TIME;
					}					
					else
					{
						// While the main char is within detect range, this retargets to the main
						// char and restarts the loss timer.
						if(isInDistance(selfDistance, myDetectRange))//detectRange
						{
							if(willAggress)	
							setTarget(MainChar.getInstance().gameObject);
						}

						// defineChance must run first: detectAction rolls against the chances it
						// loads for the current distance band.
						defineChance(selfDistance);
						detectAction(selfDistance);
					}
				}
			}
			else//releseTarget, will try to backHome
			{
				selfDistance = calDistanceFromMe(MainChar.getInstance().gameObject);

				// Without a target, leaving the home range sends the enemy home first, before any
				// detection; backHomeTimer limits how long it walks before being teleported.
				if(!isInDistance(selfDistanceFromSpwan, myHomeRange))//lose in homeRange
				{
					backhomeAI(charDist);
					backHomeTimer = GlobalRes.BACK_HOME_TIME;
				}
				else if(isInDistance(selfDistance, myDetectRange) && willAggress)//find target
				{
					setTarget(MainChar.getInstance().gameObject);
				}
				else if(isInDistance(charDist, 2.5f))
					changeAIStatusImmediate((int)AI_STATUS.IDLE);
				else//try back to home 
				{
					backhomeAI(charDist);
					backHomeTimer = GlobalRes.BACK_HOME_TIME;
				}
			}
		}
	}
	protected virtual void spawnPointNotActiveEvent()
	{
		changeAIStatus((int)AI_STATUS.IDLE);
	}
	
	/// <summary>
	/// aiTimer counts down here even in HURT, KO and GETUP, so the recovery checks in process can
	/// see it expire. The AI is halted by the no-move status.
	/// </summary>
	protected void processAI()
	{
		if(Status == (int)AI_STATUS.DIE || isDie)
			return;

		if(aiTimer > 0)
			aiTimer -= Time.deltaTime;
		
		if(Status == (int)AI_STATUS.HURT || isfadeIn || isDie || 
		   Status == (int)AI_STATUS.KO || Status == (int)AI_STATUS.GETUP)
		{
			return;
		}
		
		if(myStatusManager.isStatusActivate((int)EFFECT_STATUS.ST_NO_MOVE))
			return;
		
		processAIHPbarText();
		
		if(aiTimer <= 0)
		{
			processAIDecision();
			// Status takes nextStatus on every expiry. When no decision ran, nextStatus is still
			// the THINKING set by startThink, so the enemy keeps thinking.
			Status = nextStatus;
		}
		else if(target)
		{	
			float dist = calDistanceFromMe(target);
			// A walking enemy that comes within melee reach stops dead and makes a fast decision,
			// instead of finishing its walk delay.
			if(isInDistance(dist, radius + myMRange) && Status == (int)AI_STATUS.WALK)//if found target while waking
			{
				startFastThink();
				aiTimer = 0;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.Sleep();
			}
		}
		
		// Updates mySavedRotation, which process turns into the target rotation on the next frame.
		if(target)
			rotateToTarget(target);
			
		switch(Status)
		{
		case (int)AI_STATUS.IDLE:
			normalAction();
			break;
		case (int)AI_STATUS.WALK:
			moveAction();
			break;
		case (int)AI_STATUS.HURT:
			hitAction();
			break;
		case (int)AI_STATUS.ATTACK1:
			// Each attack action starts only once per attack. aiTimer then waits out attackTimer,
			// which is the melee clip length for ATTACK1.
			if(haveAction == false)
			{
				attack1Action(target);
				aiTimer = attackTimer;
			}
			break;
		case (int)AI_STATUS.DIE:
			koAction();
			break;
		case (int)AI_STATUS.FADE_IN:
			fadeInAction();
			break;
		case (int)AI_STATUS.BACK_HOME:
			backHomeAction();
			break;
		case (int)AI_STATUS.THINKING:
			thinkAction();
			break;
		case (int)AI_STATUS.ATTACK2:
			if(haveAction == false)
			{
				attack2Action(target);
				aiTimer = attackTimer;
			}
			break;
		case (int)AI_STATUS.SPECIAL_ATTACK:
			if(haveAction == false)
			{	
				spAttackAction(target);
				aiTimer = attackTimer;
			}
			break;
		case (int)AI_STATUS.GETUP:
			getupAction();
			break;
		}
	}
	
	/// <summary>
	/// Skips the random delay by zeroing aiTimer, so the next processAI frame switches state. A
	/// request equal to the pending nextStatus is ignored.
	/// </summary>
	public void changeAIStatusImmediate(int iStatus)
	{
		if(nextStatus == iStatus)
			return;
		
		if(Status == (int)AI_STATUS.DIE)
			return;
		
		nextStatus = iStatus;
		aiTimer = 0;
	}

	public virtual void setCanKB(bool flag)
	{
		canKnockBack = flag;
	}

	/// <summary>
	/// A force above 50000 also flags knockback; the force itself is added as a continuous force,
	/// so mass affects the push.
	/// </summary>
	public virtual void addForceToMe(Vector3 dirForce)
	{
			if(dirForce.magnitude > 50000)
				setKnockBack();
			rigidbody.AddForce(dirForce, ForceMode.Force);
	}

	public virtual void setKnockBack()
	{
		isKnockBackAttacked = true;
		// knockBackTimer is set to one KO clip length.
		knockBackTimer = animation[ko_animteName].length;
	}
		
	/// <summary>
	/// Picks a random delay in tenths of a second. The default is 2.5 to 3.2 seconds; leaving IDLE
	/// or entering an attack shortens it, and leaving BACK_HOME lengthens it to up to 6 seconds,
	/// which overrides both. A delay already running is kept. For example, Next(25, 32) returning
	/// 28 waits 2.8 seconds.
	/// </summary>
	protected virtual void changeAIStatus(int iStatus)
	{
	    if(nextStatus == iStatus)
			return;
		
		if(Status == (int)AI_STATUS.DIE)
			return;
		
		//handle timer for special case
		float maxSec = 3.2f;
		float minSec = 2.5f;
		if((Status == (int)AI_STATUS.IDLE))
		{
			maxSec = 0.5f;
			minSec = 0.25f;
		}
		if(iStatus == (int)AI_STATUS.ATTACK1 || iStatus == (int)AI_STATUS.ATTACK2 || iStatus == (int)AI_STATUS.SPECIAL_ATTACK)
		{
			maxSec = 0.5f;
			minSec = 0.2f;
		}
		////////// for backhome
		if(Status == (int)AI_STATUS.BACK_HOME)
		{
			maxSec = 6.0f;
			minSec = 2.5f;
		}
		
		if(aiTimer <= 0)
		{
			aiTimer = (float)(GlobalRes.m_rand.Next((int)(minSec*10), (int)(maxSec*10)));
			aiTimer = aiTimer/10;
		}
		nextStatus = iStatus;
	}
	
	/// <summary>
	/// The death work runs once, guarded by isDie: HP bar removal, death layer, exp, kill record,
	/// boss effect and loot. startFade runs on every call.
	/// </summary>
	protected virtual void handleDie()
	{
		if(!isDie)
		{
			DestroyHpBar();
			isDie = true;
			gameObject.layer = LayerMask.NameToLayer("DeathObj");
			myAnim.CrossFade(ko_animteName);
			Status = (int)AI_STATUS.DIE;
			
			playerGainExp(transform.position);
		
			Game.getInstance().updateKillRecord(this);
			if(myType == 2)//boss explode
				EffectManager.getInstance().createEffectAtPoint("eff-boss-die", transform.position, 5);
			if(needDropItem())
			{
				int minDrop = 1;
				if(myType == 1)//elite
					minDrop = 1;
				else if(myType == 2)
				{//boss always drops at least 5 item
					// Bosses drop at least 5 items, and their maximum is raised to 5 so the roll
					// range is never below the minimum.
					minDrop = 5;
					myNumOfDrop = Mathf.Max(myNumOfDrop, 5);
				}
					
				int decidedNumOfDrop = GlobalRes.m_rand.Next(minDrop,myNumOfDrop);
				for(int i = 0; i<decidedNumOfDrop;i++)
					dropItem();
			}
		}
		startFade();
	}
	protected override void fadeOutEvent()
	{
		// A fade-out while alive is a reset: a homeward enemy is teleported to startLocation, then
		// fades back in.
		base.fadeOutEvent();
		/////fade event ///////
		if(!isDie)
		{
			if(Status == (int)AI_STATUS.BACK_HOME)
			{
				backHomeImmediately();
			}
			startFadeIn();
		}
	}
	protected void backHomeImmediately()
	{
		transform.position = startLocation;
	}
	/////drop item//////
	protected bool needDropItem()
	{
		return true;
	}
	
	/// <summary>
	/// Rolls once. A roll below the gold chance drops coins; a roll below gold plus item chance
	/// drops a loot-pack item. With gold 20 and item 30, a roll of 15 gives coins, 40 an item and
	/// 60 nothing. A loot pack with ID -1 drops nothing.
	/// </summary>
	protected void dropItem()
	{
	
		EnemyRes.Enemy_INFO info = EnemyRes.getInstance().getEnemyInfo(myEnemyID);
		int type = 0;
		int num = 0;
		string dropname = string.Empty;
		bool haveBingo = false;
		int rate = GlobalRes.m_rand.Next(1, 100);
		if(rate < info.myGoldPackChance)
		{
			type = DropItemManager.DROP_ITEM_TYPE_COIN;
			num = info.randomizeGold();
			haveBingo = true;
		}
		else if(rate < myItemChance + info.myGoldPackChance)
		{
			type = DropItemManager.DROP_ITEM_TYPE_ITEM;
			LootPackRes.LootPack_INFO packInfo = LootPackRes.getInstance().getLootPackInfo(info.myLootPackID);
			if(packInfo.myID != -1)
				dropname = packInfo.randomizeItem(0);
			else 
				return;

			haveBingo = true;
		}
		if(haveBingo)
		{	//drop
			RaycastHit hit;
			// Scatters each drop by -1.0 to 0.9 units on x and z, then places it on the terrain
			// found by a ray cast from 5 units up; with no terrain below, no item is created.
			float offsetX = GlobalRes.m_rand.Next(0, 20)/10.0f-1;
			float offsetY = GlobalRes.m_rand.Next(0, 20)/10.0f-1;
			if (Physics.Raycast(transform.position + new Vector3(offsetX, 5.0f, offsetY), -Vector3.up, out hit, 100.0f, GlobalRes.LAYER_TERRAIN_ID))
			{   //create drop item
				DropItem item = DropItemManager.getInstance().createDropItem(type, hit.point, dropname);
				//give info to item
				item.setDrop(type, num, dropname);
				item.setLevel(myLevel);//qualtity
				DropItemManager.getInstance().addItem(item);
			}
		}
	}
	///////
	
	public bool canDie()
	{
		// True only after death, once the fade-out has fully finished; the owner can then call
		// deinit.
		if(isDie && !myFadeFlag && isfadeOuted)
			return true;
		return false;
	}
	
	public bool getIsDie()
	{
		return isDie;
	}
	/// <summary>
	/// Destroys the HP bar too unless DestroyHpBar already removed it, since the bar is a separate
	/// object.
	/// </summary>
	public void deinit()
	{
		Destroy(this.gameObject);
		if(!myHpDestFlag)
		{
			Destroy(myHPBar.gameObject);
			myHpDestFlag = true;
		}
	}
	/////////////////Calculate///////////
	protected bool isInDistance(float targetDistance, float distance)
	{
		// The bound is inclusive, and calDistanceFromMe returns 0 for a null object, so a null
		// target always counts as in range.
		return targetDistance <= distance;
	}
	
	protected bool isHpLowerPercentage(int percentage)
	{
		// With maxHp 1000, a percentage of 20 is true at 200 HP or less.
		return (curHp <= (maxHp * (percentage/100.0f)));
	}
	
	protected bool isHpHighPercentage(int percentage)
	{
		return (curHp >= (maxHp * (percentage/100.0f)));
	}
	/////////AI action///////////
	
	/////////////Thinking////////////////
	protected virtual void startThink()
	{
		// The random think time is cut to a third unless the enemy is coming out of an attack: a
		// roll of 2 seconds gives about 0.67 after idling or walking.
		thinkTimer = UnityEngine.Random.Range (minThinkingTime, maxThinkingTime);
		
		if(Status == (int)AI_STATUS.ATTACK1 || Status == (int)AI_STATUS.ATTACK2 || Status == (int)AI_STATUS.SPECIAL_ATTACK)
		{
			thinkTimer  *= 1.0f ;
		}
		else
		{
			thinkTimer /= 3.0f ;	
		}
		
		nextStatus = Status = (int)AI_STATUS.THINKING;
		isThinkEnd = false;
		haveAction = false;
		
		noRotation = false;
	}
	
	protected virtual void startFastThink()
	{		
		nextStatus = Status = (int)AI_STATUS.THINKING;
		// Think for 0.1 seconds, so processAIDecision runs again almost at once.
		thinkTimer = 0.1f;
		isThinkEnd = false;
		haveAction = false;
		
		noRotation = false;
	}
	
	protected virtual void thinkAction()
	{
		if(thinkTimer > 0)
			thinkTimer -= Time.deltaTime;
		else
			isThinkEnd = true;
	}
	
	protected virtual void backHomeAction()
	{
		// The walk home is limited by backHomeTimer; once it runs out the enemy is placed at
		// startLocation, and moveToPoint still runs this frame at double speed.
		if(backHomeTimer > 0.0f)
		{
			backHomeTimer -= Time.deltaTime;
		}
		else
		{
			transform.position = startLocation;
		}
				
		moveToPoint(startLocation, true);
	}
	
	protected virtual void moveAction()
	{
		// Airborne enemies do not steer; with no target they walk toward the main char.
		if(!isOnGround)
			return;
		
		if(target != null)
		{
			moveToObj(target);
		}
		else
		{
			moveToObj(MainChar.getInstance().gameObject);
		}
	}

	
	protected virtual bool isAnyCondtionStopAI()
	{
		if(target == null)
			return false;
		// The target has to carry a MainChar. The enemy holds back when 10 or more enemies already
		// surround it and this enemy is in the melee band.
		MainChar mChar = target.GetComponent<MainChar>();
		float dist= Vector3.Distance(target.transform.position, transform.position);
		if(mChar.getNumSurround() >= 10 && defineDistance(dist) == 1)//melee
			return true;
		return false;
	}
	
	/// <summary>
	/// decideAttack returns 0 melee, 1 ranged, 2 special, 4 idle and 3 no pick. Melee out of reach
	/// means walking, or thinking when the target is crowded. In reach, the attack starts at once
	/// unless the main char is KO. No pick makes an idle enemy rethink half the time and a distant
	/// one approach.
	/// </summary>
	protected virtual void detectAction(float charDist)
	{
		int attackType = decideAttack();
		if(target == null)
		{
			startFastThink();
		}
		else if(attackType == 0 && target != null)//melee
		{
			if(!(isInDistance(charDist, radius + myMRange)))
			{
				if(isAnyCondtionStopAI())
					startThink();
				else
					changeAIStatus((int)AI_STATUS.WALK);				
			}
			else if(MainChar.getInstance().Status != (int)AI_STATUS.KO)//immediately hit target
			{				
				changeAIStatusImmediate((int)AI_STATUS.ATTACK1);
			}
		}
		else if(attackType == 1)//ranged
		{
			changeAIStatus((int)AI_STATUS.ATTACK2);
		}
		else if(attackType == 2)//special
		{
			changeAIStatus((int)AI_STATUS.SPECIAL_ATTACK);
		}
		else if(attackType == 4)
		{
			changeAIStatusImmediate((int)AI_STATUS.IDLE);
		}
		else
		{
			if(Status == (int)AI_STATUS.IDLE)
			{
				if(GlobalRes.m_rand.Next(0,100) < 50)
					startFastThink();
			}
			else if(Status != (int)AI_STATUS.BACK_HOME && !(isInDistance(charDist, radius + myMRange)))//too close, stop move
			{
				if(isAnyCondtionStopAI())
					startThink();
				else
					changeAIStatus((int)AI_STATUS.WALK);			
			}
		}
	}
	
	protected virtual void attack1Action(GameObject targetObj)
	{
		myAnim.CrossFade(melee_animteName);
		// attackTimer takes the clip length; processAI copies it into aiTimer, and processAttack
		// counts it down.
		attackTimer = myAnim[melee_animteName].length;	
		haveAction = true;
	}
	
	protected virtual void attack2Action(GameObject targetObj)
	{		
		haveAction = true;
	}
	
	protected virtual void spAttackAction(GameObject targetObj)
	{
		haveAction = true;
	}
	
	protected virtual void normalAction()
	{		
		idleAction();
	}
	
	protected virtual void idleAction()
	{		
		startThink();
	}
	
	protected virtual void hitAction()
	{
		
	}
	
	protected virtual void koAction()
	{}
	
	protected virtual void fadeInAction()
	{
		
	}
	
	
	protected virtual void getupAction()
	{}
	
	////////////move util
	protected virtual void rotateToTarget(GameObject target)
	{
		// Both move components share the same positive factor, so atan2(moveX, moveZ) depends only
		// on direction. A target straight along +z gives angle PI/2, moveX 0, so the heading is
		// PI/2.
		if(target == null)
			return;
		
		float angle = Mathf.Atan2((float)target.transform.position.z - transform.position.z,
									(float)target.transform.position.x - transform.position.x);
		float moveX = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Cos(angle);
		float moveZ = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Sin(angle);
		mySavedRotation = boundRotation(Mathf.PI/2 + Mathf.Atan2(moveX, moveZ));
	}

	protected virtual void moveToObj(GameObject otarget)
	{
		if(!isOnGround)
			return;
		if(otarget == null)
		{
			return;
		}
		
		// The target's height is replaced by the enemy's own, so the enemy walks level.
		Vector3 finalPos = new Vector3(otarget.transform.position.x, transform.position.y, otarget.transform.position.z);
		Vector3 dir = finalPos - transform.position;
		dir = dir.normalized;
		
		doMove(dir ,runSpeed);
		
		// A run clip paused at speed 0 is left paused; any other speed goes back to 1.
		if(myAnim.animation[run_animteName].speed != 0)
			myAnim.animation[run_animteName].speed = 1;
		myAnim.CrossFade(run_animteName);
	}
	
	/// <summary>
	/// The first ray, at the main char's collider height, checks whether the main char stands
	/// within radius plus one step ahead; if so the enemy stops and rethinks. The second ray
	/// samples the ground just ahead. A rise of 0.3 or more changes nothing, so the enemy keeps its
	/// current velocity.
	/// </summary>
	protected void doMove(Vector3 dir, float speed)
	{
		RaycastHit hit;
		
		bool blockBychar = false;
		Vector3 myPos2 = gameObject.transform.position;
		myPos2.y = MainChar.getInstance().gameObject.collider.bounds.center.y;
		if (Physics.Raycast(myPos2, dir, out hit, speed * Time.deltaTime*0.2f + radius, -1))
		{
			if(hit.collider.gameObject.GetComponent<MainChar>() != null)
				blockBychar = true;
		}
		
		if (Physics.Raycast(transform.position + dir* speed*0.2f*0.25f + new Vector3(0,50,0), -Vector3.up, out hit, 100.0f, GlobalRes.LAYER_TERRAIN_ID))
		{
			if(hit.point.y - transform.position.y < 0.3f && !blockBychar)
			{
				gameObject.rigidbody.velocity = Vector3.zero;
				// Zeroing then adding a VelocityChange sets the velocity straight to
				// dir*speed*0.2: a run speed of 10 moves 2 units per second, whatever the mass.
				gameObject.rigidbody.AddForce(dir * speed *0.2f, ForceMode.VelocityChange);
			}
			else if(blockBychar)
			{
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.Sleep();
				startFastThink();
			}
		}
		else if(!blockBychar)
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.AddForce(dir * speed *0.2f, ForceMode.VelocityChange);
		}
		else
		{
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.Sleep();
			startFastThink();
		}
		
	}
	
	protected virtual void moveToPoint(Vector3 targetLocation, bool isSpeedUp)
	{
		if(!isOnGround)
			return;
		float angle = Mathf.Atan2((float)targetLocation.z - transform.position.z,
									(float)targetLocation.x - transform.position.x);
		float moveX = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Cos(angle);
		float moveZ = GlobalRes.MOVE_FORCE * Time.deltaTime * Mathf.Sin(angle);
		mySavedRotation = boundRotation(Mathf.PI/2 + Mathf.Atan2(moveX, moveZ));
		
		Vector3 finalPos = targetLocation;
		Vector3 dir = finalPos - transform.position;
		dir = dir.normalized;
		
		float speed = runSpeed;
		// Going home runs at twice runSpeed.
		if(isSpeedUp)
			speed *= 2;
		
		doMove(dir ,speed);
		
		myAnim.animation[run_animteName].speed = 1;
		myAnim.CrossFade(run_animteName);
	}
	/////
	
	protected virtual void shotBullet(bool isMental)
	{
		// The bullet flies along the enemy's facing, taken from yaw minus 90 degrees. It spawns at
		// half the radius above the origin and is pushed with a 50000 force, carrying mySpAttDmg
		// at bulletScale.
		GameObject obj = GeneralResourceManager.getInstance().getEBulletObject(bulletPath);
		
		float rot = transform.eulerAngles.y;
		rot -= 90;
		float fNewX = 1.0f*Mathf.Sin(rot*Mathf.Deg2Rad);
		float fNewZ = 1.0f*Mathf.Cos(rot*Mathf.Deg2Rad);
		GameObject bullet = (GameObject) Instantiate(obj, new Vector3(transform.position.x, transform.position.y+radius/2.0f, transform.position.z), Quaternion.identity);
		
		EnemyBullet eBullet = bullet.GetComponent<EnemyBullet>();
		
		eBullet.setDamage(mySpAttDmg,isMental);
		eBullet.setScale(bulletScale);
		
		bullet.transform.Rotate(new Vector3(0,transform.eulerAngles.y + 90,0));
		
		
		Vector3 dir = new Vector3(fNewX, 0, fNewZ);
		Vector3 shootForce = 50000.0f*dir;
		
		bullet.rigidbody.AddForce(shootForce);
	}
	
	protected virtual void shotLaser(bool isMental)
	{
		Debug.Log("Shot Laser!!!");
		// Parented to the enemy so it follows the body; keeping it in laserObj lets cancelEffect
		// and forceHitAnimation destroy it when the attack is interrupted.
		GameObject obj = GeneralResourceManager.getInstance().getEBulletObject(laserPath);
		
		float rot = transform.eulerAngles.y;
		rot -= 90;
		float fNewX = 1.0f*Mathf.Sin(rot*Mathf.Deg2Rad);
		float fNewZ = 1.0f*Mathf.Cos(rot*Mathf.Deg2Rad);
		Vector3 dir = new Vector3(fNewX, 0, fNewZ);

		laserOffset = Vector3.zero;
		laserObj = (GameObject) Instantiate(obj, transform.position + laserOffset, Quaternion.identity);
		
		laserObj.transform.Rotate(new Vector3(0,transform.eulerAngles.y, 0));
		laserObj.transform.parent = gameObject.transform;
		
		EnemyBullet eBullet = laserObj.GetComponent<EnemyBullet>();
		if(eBullet != null)
		{
			eBullet.setDamage(mySpAttDmg,isMental);
			// The laser scales with the enemy's x scale, not with bulletScale.
			eBullet.setScale(transform.localScale.x);
			
		}
		else
			Debug.Log("NO LASER CLASS!!!");
	}
	////
	protected float calDistanceFromMe(GameObject oTarget)
	{
		// Returns 0 for a null object, which every isInDistance check treats as in range.
		if(oTarget == null)
			return 0;
		return Vector3.Distance(oTarget.transform.position, transform.position);
	}

	protected float calDistanceFromMeWithPoint(Vector3 point)
	{
		// Distance on the ground plane only; height differences are ignored.
		float x = Mathf.Pow(point.x - transform.position.x, 2);
		float z = Mathf.Pow(point.z - transform.position.z, 2);
		return Mathf.Sqrt(x+z);
	}
	
	protected virtual bool processAttack()
	{
		// Only melee attacks are timed here. When the remaining time crosses 40 percent of the
		// clip, the melee cooldown is checked and, if ready, restarted; false means it was not
		// ready. For a 1.0 s clip that happens as attackTimer passes 0.4. Once the timer is used
		// up, the enemy goes back to thinking.
		if(Status != (int)AI_STATUS.ATTACK1)
			return false;
		
		float pastTimer = attackTimer;
		
		if(attackTimer > 0)
			attackTimer -= Time.deltaTime;
		else
			startThink();
		
		if(pastTimer > myAnim[melee_animteName].length * 0.4f && attackTimer <= myAnim[melee_animteName].length * 0.4f)
		{
			if(myPAttTimer <= 0)//pyshical attack
			{
				myPAttTimer = myPAttFreq;
				
			}
			else
				return false;
		}
		return true;
	}
	
	protected Vector3 calAngle(Vector3 targetPos, float radius)
	{
		// Divides the offset by the radius given; with the target distance as radius, as
		// dualDmgToCharacter passes, the result is a unit direction.
		float x = targetPos.x - gameObject.transform.position.x;
		float z = targetPos.z - gameObject.transform.position.z;
		
		return new Vector3(x/radius,0,z/radius);
	}
	
	
	//Attack Behaviors
	protected virtual bool isMissAttack()
	{
		// Blind gives a 10 percent miss on each attack, taken from a random value modulo 100.
		if(myStatusManager.isStatusActivate((int)EFFECT_STATUS.ST_BLIND) && GlobalRes.m_rand.Next() % 100 < 10)//10% rate to miss while blind
		{
			return true;
		}
		return false;
	}
	
	protected virtual void missTargetEvent()
	{
	}
	
	protected bool attacktoTarget(GameObject targetObj)
	{
		// The miss roll comes before the null check, so a blind enemy can fire missTargetEvent
		// without a target.
		if(isMissAttack())
		{
			missTargetEvent();
			return false;
		}
		
		if(targetObj == null)
			return false;
		
		float dist = Vector3.Distance(targetObj.transform.position , transform.position);
		// A little slack: with myMRange 1 and radius 2, the hit lands up to 3.15 units away, and
		// only if the target is inside the frontal arc.
		float attackRadius = myMRange + radius;
		//if mobs is too far from character, ignore
		if(dist <= attackRadius * 1.05f)
		{
			if(isInAttackArea2(targetObj.transform.position))
			{
				preHit();
				if(dualDmgToCharacter(targetObj, dist))
				{
					afterHit();
					Vector3 pos = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y+radius, targetObj.transform.position.z);
					EffectManager.getInstance().createEffectAtPoint("eff-hit-melee01", pos, 0.5f);
					return true;
				}
			}
		}
		return false;
	}
	
	protected virtual void preHit()
	{
		
	}
	
	protected virtual int calActualMeleeDamage()
	{
		// Rolls between 80 and 120 percent of the first physical damage value, truncated: 100
		// gives 80 to 120.
		return (int)UnityEngine.Random.Range(myPhysicalDmg[0] * 0.8f, myPhysicalDmg[0]*1.2f);
	}
	
	protected virtual bool dualDmgToCharacter(GameObject targetObj, float dist)
	{		
		int dmg1 = calActualMeleeDamage();
		Vector3 offset1 = calAngle(targetObj.transform.position, dist);		
		MainChar ridP = targetObj.GetComponent<MainChar>();		
		
		// Only a MainChar can be damaged here; any other target returns false.
		if(!ridP)
			return false;
		return ridP.getHit(offset1, dmg1, false);
	}
	
	protected virtual bool afterHit()
	{
		return true;
	}

	
	//check range
	protected int decideAttack()
	{
		// Each band is checked in order, and a band whose cooldown is running falls through to the
		// next. With melee 30, range 20, special 10, idle 20, a roll of 25 while melee cools down
		// returns ranged if that is ready. 65 gives idle (4) and 85 gives no pick (3).
		int totalChance = meleeChance + rangeChance + spChance + idleChance;
		int randMath = UnityEngine.Random.Range(0,100);
		if(randMath < meleeChance && myPAttTimer <= 0)
		{	return 0;}
		else if(randMath < meleeChance+rangeChance && myMAttTimer <= 0)
		{	return 1;}
		else if(randMath < meleeChance+rangeChance+spChance && mySAttTimer <= 0)
		{	return 2;}
		else if(randMath < totalChance)
		{	return 4;}
		else
		{	return 3;}
			
	}
	
	
	
	protected virtual void defineChance(float distance)
	{
		// The row for this enemy ID is indexed by distance band, so the same enemy can favour
		// melee up close and ranged further out.
		EnemyAIRes.AIInfo info = EnemyAIRes.getInstance().getAIInfoByID(myEnemyID);
		int index = defineDistance(distance);
		meleeChance  = info.chance[index, EnemyAIRes.ACT_MELEE];
		rangeChance  = info.chance[index, EnemyAIRes.ACT_RANGE];
		spChance  = info.chance[index, EnemyAIRes.ACT_SPATT];
		idleChance  = info.chance[index, EnemyAIRes.ACT_IDLE];
	}
	protected virtual int defineDistance(float distance)
	{
		// Bands are 0 within melee reach, 1 within myRRange, 2 within myDetectRange and 3 beyond.
		// They are checked in that order, so a ranged range shorter than melee reach never gives
		// band 1.
		if(distance <= (myMRange+radius)*1.0f)
			return 0;
		else if(distance <= myRRange)
			return 1;
		else if(distance <= myDetectRange)
			return 2;
		else
			return 3;
	}
	//UTIL
	private bool isInAttackArea2(Vector3 targetPos)
	{
		// Compares the direction to the target with the facing, taken from yaw minus 90 degrees
		// and wrapped to -180..180. It accepts -70 to 70 degrees; the local radius holds the upper
		// 70. Facing yaw 90 gives 0: a target along +z is at 0 and hits, one along +x is at 90 and
		// misses.
		float x = targetPos.x - gameObject.transform.position.x;
		float z = targetPos.z - gameObject.transform.position.z;
		
		float rot = 0;
		float angle = 70;//half angle
		float radius = 70;
		rot = Mathf.Atan2(x,z)*Mathf.Rad2Deg;
		float originalRot = gameObject.transform.eulerAngles.y;
		originalRot -= 90;
		if(originalRot < 0)
			originalRot += 360;
		if(originalRot > 180)
			originalRot -= 360;
			
		float newRot = rot - originalRot;//0 >= x <= 360 
		if(newRot < 0)
			newRot += 360;
			
		if(newRot > 180)
			newRot -= 360;
		
		if(newRot >= -angle && newRot <= radius)
		{
			return true;
		}
		
		return false;
	}
	
	protected void checkOutScene()
	{
		// An enemy that falls below y -50 is returned to startLocation.
		if(transform.position.y < -50)
		{
			transform.position = startLocation;
		}
	}
	
	/// <summary>
	/// Remembers the last setHPBarVisble choice so EnableHPBar does not show a bar that was turned
	/// off.
	/// </summary>
	bool isShowHpbarFlag = true;
	
	public void setHPBarVisble(bool flag)
	{
		myHPBar.updateVisble(flag);
		isShowHpbarFlag = flag;
	}
	
	public virtual void runMissEvent()
	{
	}
	
	///////////////////Status Effect
	public virtual void addStatus(int statusID)
	{
		// IDs of 0 or below are ignored. StatusAction runs before the status is registered, so
		// poison and burn reset their tick timer only on first application: the first tick comes
		// at once, and a reapply does not reset it.
		if(statusID <= 0)
			return;
		
		StatusRes.Status_Info info = StatusRes.getInstance().getStatusInfoByID(statusID);
		
		// A reapplied status of the same type replaces the stored value.
		myStatusValue[info.myType-1] = info.myValue;
		StatusAction(info.myType);
		
		myStatusManager.addStatus(info);
		
		addStatusEvent(info);
	}
	
	protected void StatusAction(int type)
	{
		switch(type)
		{
		// Both speed types recompute runSpeed from the stored haste and slow values.
		case 1://speed
			updateSpeed();
			break;
		case 2://melee
			
			break;
		case 3://range
			
			break;
		case 4://poison
			if(!myStatusManager.isStatusActivate(type))
				myStatusPoisTimer = 0;
			break;
		case 5://burn
			if(!myStatusManager.isStatusActivate(type))
				myStatusBurnTimer = 0;
			break;
		case 6://slow
			updateSpeed();
			break;			
		case 7://Defense
			
			break;
		case 8://Attack
			
			break;
		case 9://Hulk
			// Hulk raises maxHp by its value and refills HP.
			Hulking();
			break;
		case 10://absb
			
			break;
		case 11://image
			
			break;
		case 12://stealth 
			//none for Enemy
			break;
		}
	}
	
	protected void Hulking()
	{
		updateMaxHP(true);
	}
	
	/// <summary>
	/// Adding multiplies maxHp by 1 plus the Hulk value and fully heals. Removing divides and
	/// clamps HP. 1001 with 0.5 becomes 1501, then 1000 after removal, because both steps truncate.
	/// </summary>
	public void updateMaxHP(bool isAdd)
	{
		if(isAdd)
		{
			maxHp = (int)(maxHp * (1.0f+myStatusValue[(int)TARGET_STATUS.HART]));
			curHp = maxHp;
		}
		else
		{
			maxHp = (int)(maxHp / (1.0f+myStatusValue[(int)TARGET_STATUS.HART]));
			if(curHp > maxHp)
				curHp = maxHp;
		}
		updateHPBar();
	}
	
	protected virtual void addStatusEvent(StatusRes.Status_Info sInfo)
	{
		addStatusEffect(sInfo);
	}
	
	public virtual void addStatusEffect(StatusRes.Status_Info sInfo)
	{
		// Every status type has one visual slot; a new effect of the same type replaces the old
		// one, and the slot stays empty when no effect could be created.
		if(sInfo.myType == (int)EFFECT_STATUS.ST_ACTIVE_TRANSPARENCY || sInfo.myID == 56)//stealth, skip effect
			return;
		
		if(statusEff[sInfo.myType - 1] != null)
		{		
			EffectManager.getInstance().removeEff(statusEff[sInfo.myType - 1]);
			statusEff[sInfo.myType - 1] = null;
		}
		
		statusEff[sInfo.myType - 1] = EffectManager.getInstance().createEffectAtPoint("eff-debuff-"+sInfo.myName, transform.position, sInfo.myDuration);
		
		if(statusEff[sInfo.myType - 1] == null)
			return;
		

		statusEff[sInfo.myType - 1].transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		// Parenting keeps the effect on the enemy while it moves.
		statusEff[sInfo.myType - 1].transform.parent = transform;
	}
		
	public void clearStatus(int statusType)
	{
		myStatusManager.clearStatus(statusType);
	}
	
	protected void updateSpeed()
	{
		// Slow reduces and haste raises the base speed: base 10 with slow 0.3 and no haste gives
		// 7, and the run clip plays at 0.7.
		runSpeed = myOrgSpeed * (1-myStatusValue[(int)TARGET_STATUS.TIDAL]) * (1.0f + myStatusValue[(int)TARGET_STATUS.CHEETAH]);
		if(myOrgSpeed != 0)		
			animation[run_animteName].speed =  runSpeed / myOrgSpeed;
	}

	protected virtual void statusProcess()
	{
		// Walking the list backwards lets expired entries be removed without skipping the next
		// one.
		for(int i = myStatusManager.myActiveStatusList.Count - 1; i >= 0; i--)
		{
			StatusAttack status = (StatusAttack)myStatusManager.myActiveStatusList[i];
			if(status.process() == false)
			{	
				myStatusManager.myActiveStatusList.RemoveAt(i);
				// updateMaxHP divides by the value, so it runs before the value is zeroed.
				if(status.myType == GlobalRes.STAT_HULK)
					updateMaxHP(false);
				// Zeroing the value before updateSpeed makes it recompute without the expired
				// status.
				myStatusValue[status.myType-1] = 0;
				if(status.myType == GlobalRes.STAT_HAST || status.myType == GlobalRes.STAT_SLOW)
				{
					status.clearStatus();
					updateSpeed();
				}
				else if(status.myType == GlobalRes.STAT_HULK)
				{
					status.clearStatus();
				}
				else
				{
					status.clearStatus();
				}
				// Only the slot reference is cleared here.
				statusEff[status.myType - 1] = null;
			}
		}
	}		

	protected virtual void processStatusDamage()
	{
		// Every 0.5 seconds, damage over time deals maxHp times the status value times 0.5 as
		// mental damage. With maxHp 2000 and poison 0.02 that is 20 per tick before resistance, 40
		// per second.
		if(myStatusManager.isStatusActivate(4))//posion
		{
			if(myStatusPoisTimer <= 0)
			{
				int poisDmg = (int)(maxHp * (myStatusValue[(int)TARGET_STATUS.POISON])*0.5f);
				statusDamage(poisDmg,Color.white, GlobalRes.PRO_MENTAL);
				myStatusPoisTimer = 0.5f;
			}
			else
				myStatusPoisTimer -= Time.deltaTime;
		}
		
		if(myStatusManager.isStatusActivate(5))//burn
		{
			if(myStatusBurnTimer<= 0)
			{
				int burnDmg = (int)(maxHp * (myStatusValue[(int)TARGET_STATUS.FLAME])*0.5f);
				statusDamage(burnDmg,Color.white, GlobalRes.PRO_MENTAL);
				myStatusBurnTimer = 0.5f;
			}
			else
				myStatusBurnTimer -= Time.deltaTime;
		}
	}
	
	protected virtual void StatusDamageAddOn()
	{
	}
	
	void FixedUpdate()
	{
		
		// Fade and status work run on the physics step; in FixedUpdate, Time.deltaTime gives the
		// fixed step, so the status timers stay in seconds.
		processFade();
		
		if(!isOnGround && airTimer > 0)
		{
			aiTimer -= Time.deltaTime;
			if(airTimer <= 0)
			{
				transform.position = startLocation;

			}
		}
		statusProcess();
		
		processStatusDamage();
	}
	
	
	public bool isBlockMeleeEffect()
	{
		return myIsBlockMeleeEffect;
	}
	
	
	/// <summary>
	/// Empty hook for subclasses; runHurt and the knockback branch of runHitAnimate call
	/// disableLaser so a laser attack stops when the enemy is hit.
	/// </summary>
	protected virtual void enableLaser()
	{

	}
	protected virtual void disableLaser()
	{

	}
}
