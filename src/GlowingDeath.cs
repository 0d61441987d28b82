/*
 * Defines a boss that regenerates health, attacks with a laser and a melee hit, and teleports
 * after a melee. In the melee chain, attack1Action sets isMelee and enableMelee replaces it with
 * the hit result. enableTeleport then either restarts thinking on a miss or enters status 14 and
 * heads home. teleport afterwards moves the boss near its target or, when retreating, removes and
 * destroys it. Status 21 gates both dying and regeneration, and the body material follows statuses
 * 67 and 21.
 */
using UnityEngine;

public class GlowingDeath : Camper
{
		// combat param
		public e010Laser myGLaserClass;
		public e010Explode myExplodeClass;
		
		private GameObject myLaserEff;
		protected bool isMelee;
		
		// hp regen
		protected float myHpRegTimer;
		protected float myHpRegTime = 0.5f;
		protected int myRegHp = 2;
		
		// state control
		protected bool isEneableTeleport;
		protected bool isRetreat;
		
		// tmp fix
		public Renderer myBodyRender;
		public Material[] mySkinMaterial = new Material[2];
		
		public override void moveUp ()
		{
				if (Status != 13) { // 送葬者只有在休眠期才能被move up
						return;
				}
				myAnim.CrossFade (up_AnimateName);
				Status = 15;
				SoundManager.getInstance ().PlaySoundEffect ("Melee04b", transform.position);
				GameObject getGolDeathAppearEffectObj = EffectManager.getInstance ().createEffectAtPoint (eff_up_Name, startPosition, 0.86f);
				getGolDeathAppearEffectObj.transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
				getGolDeathAppearEffectObj.transform.localScale = transform.localScale;
		}
		protected override void initValue ()
		{
		 if(myEnemyID<=0) myEnemyID = 19;
				radius = 3.5f;
		
				bulletPath = "eff-e010b-a01-projectile";
			
				melee_animteName = "attack03_e010";
				range_animteName = "e010-attack01";
				spAttack_animteName = "e010-attack02";
				run_animteName = "idle-up";
				idle_animteName = "idle-up";
				hit_animteName = "hit";
				ko_animteName = "ko";
				getUp_animteName = "getup";
				up_AnimateName = "up";
				down_AnimateName = "down_e010a";
				standby_AnimateName = "idle-down";
		
				bulletScale = transform.localScale.x;
				myHpBarOffset = new Vector3 (0, 3f, 0);
				minThinkingTime = 0.4f;
				maxThinkingTime = 0.8f;
		
				myMeleeKBP = 4.8f;
		
				eff_up_Name = "eff-e010-up";
				eff_a01_Name = "eff-e010-a01";
				eff_a02_Name = "eff-e010-a02";
		
				fixRotation = false;
		
				// Find returns null if this bone path is missing from the model.
				myHead = transform.Find("Dummy001/Box001/Box002/Box003/Box004/Box005/Box006/Box007/Box008/Dummy002");
				startPosition = transform.position;
				isRetreat = false;
		}
		
		public override void idleDown ()
		{
				// 0.25 times myStatusDmg is truncated to int before valueLeveled receives it.
				mySpAttDmg = valueLeveled ((int)(0.25f * myStatusDmg));
				base.idleDown ();
		}
		
		protected void DecideAttack ()
		{
				if (Status == 2 && target != null) {
						attacktoTarget (target);
				}
		}

		protected override bool processAttack ()
		{
				if (Status == 2 || Status == 9 || Status == 10) {
						float prevTimer = attackTimer;
						// This override does not call startThink when the timer runs out; it only
						// stops the body.
						if (attackTimer > 0) {
								attackTimer -= Time.deltaTime;
						} else {
								rigidbody.velocity = Vector3.zero;
						}

						if (Status == 9) {
								// range attack
								rotateToTarget (target);
						}
				}
				return true;
		}

		protected override void resetAttAnimate ()
		{
				// remove effect that start by attack
				if (myLaserEff != null) {
						EffectManager.getInstance ().removeEff (myLaserEff);
						myLaserEff = null;
				}
				base.resetAttAnimate ();
		}
		
		//boss specific function

		protected override void rangeAttack (GameObject targetObj)
		{
				myAnim.CrossFade (range_animteName);
				attackTimer = myAnim [range_animteName].length;
				haveAction = true;
			
				myGLaserClass.setDamage ((int)(myMentalDmg [0] * myStatusDmg), true);
				myGLaserClass.isRangeAtt = true;
			
				// Any previous laser effect is removed first, so at most one stays attached.
				if (myLaserEff != null) {
						EffectManager.getInstance ().removeEff (myLaserEff);
						myLaserEff = null;
				}
				myLaserEff = EffectManager.getInstance ().createEffectAtPoint (eff_a01_Name, startPosition, 1.5f);
				myLaserEff.transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
				myLaserEff.transform.localScale = transform.localScale;
				myLaserEff.transform.parent = transform;
		
				// This pair stays until the enableLaser event flips both flags, and disableLaser
				// restores it.
				fixRotation = false;
				noRotation = true;
		}
	
		protected override void spAttackAction (GameObject targetObj)
		{
				myAnim.CrossFade (spAttack_animteName);
				attackTimer = myAnim [spAttack_animteName].length;
				haveAction = true;
		
				if (myLaserEff != null) {
						EffectManager.getInstance ().removeEff (myLaserEff);
						myLaserEff = null;
				}
				myLaserEff = EffectManager.getInstance ().createEffectAtPoint (eff_a02_Name, startPosition, 1.5f);
				myLaserEff.transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
				myLaserEff.transform.localScale = transform.localScale;
				myLaserEff.transform.parent = transform;
			
				myExplodeClass = myLaserEff.GetComponentInChildren<e010Explode> ();
				// The a02 effect must contain an e010Explode among its children for this call.
				myExplodeClass.setDamge (.3f);
		}

		// animation event
		protected override void enableLaser ()
		{
				myGLaserClass.activateLaser (true);
				fixRotation = true;
				noRotation = false;
		}
	
		protected override void disableLaser ()
		{
				myGLaserClass.activateLaser (false);
				fixRotation = false;
				noRotation = true;
		}
	
		protected void activateMelee ()
		{
				// isMelee is set by attack1Action, and once enableMelee stores a miss, later calls
				// do nothing.
				if (!isMelee)
						return;
				enableMelee ();
		}
		
		protected override void enableMelee ()
		{
				if (target == null)
						return;
				isMelee = attacktoTarget (target);
		}

		protected override void attack1Action (GameObject targetObj)
		{
				base.attack1Action (targetObj);
				isMelee = true;
		}
		// heart beat method
		public override void process ()
		{
				hpRegProcess ();
				// Retreat sets status 14, so this branch runs once, and later frames go through
				// base.process while the boss heads home.
				if (isRetreat && Status != 14) {
						Retreat ();
						return;
				}
				base.process ();
		}
		
		// behavior function
		protected override void handleDie ()
		{	/* status fix : no hp func when 逆天*/
				// The boss can only die while status 21 is active; otherwise health is pinned at
				// 1.
				if (!myStatusManager.isStatusActivate (21)) {
						curHp = 1;
						return;
				}	
				
				base.handleDie ();
		}
	
		// func
		protected void hpRegProcess ()
		{
				if (Status == 3 || Status == 11 || Status == 12) {
						return;
				}				
				/* status fix : no hp reg when 逆天*/
				if ( myStatusManager.isStatusActivate (21)) {
						return;
				}
				
				// Regeneration ticks every 0.5 s, adding 2 HP, or 4 in status 13. That is 4 or 8
				// HP per second, and the timer only runs while below maxHp.
				if (curHp < maxHp) {
						if (myHpRegTimer <= 0) {
								if (Status == 13) {
										curHp += myRegHp * 2;
								} else {
										curHp += myRegHp;
								}
								myHpRegTimer = myHpRegTime;
								updateHPBar ();
						} else {
								myHpRegTimer -= Time.deltaTime;
						}
				}
		}

		// trigger function
		protected void enableTeleport ()
		{
				fixRotation = false;
				noRotation = false;
				// A miss restarts thinking, and a hit starts the trip home in status 14.
				if (!isMelee) {
						startThink ();
						return;
				}
				isMelee = false;
				Status = 14;
				isEneableTeleport = true;
				backHomeAction ();
		}
	
		protected void teleport ()
		{
				
				if (!isEneableTeleport) {
						return;
				}
				// Without a target, an ordinary teleport waits and isEneableTeleport stays set.
				if (target == null && !isRetreat) {
						return;
				}
				if (isRetreat) {
						SpawnPoint sPoint = SpawnPointManager.getInstance ().getSpawnPointByID (SpwanID);
						sPoint.removeMonster (this);
						Destroy (gameObject);
						return;
				}
				Vector3 startPos = startLocation;
				if (target) {
						// Picks a position around the target, passing 3.5 to the spawn point.
						// Without a target the stored startLocation is used.
						startPos = SpawnPointManager.getInstance ().getSpawnPointByID (SpwanID).randomizeSpawnPos (target.transform.position, 3.5f);
				}
				// Only x and z move: the body keeps its height, and startPosition takes
				// startLocation's y.
				transform.position = new Vector3 (startPos.x, transform.position.y, startPos.z);
				startPosition = new Vector3 (startPos.x, startLocation.y, startPos.z);
				isEneableTeleport = false;
				target = null;
				haveAction = false;
		}
		
		public virtual void Retreat ()
		{
				Status = 14;
				backHomeAction ();
				isRetreat = true;
		}
		// status function

		protected override void moveFunction ()
		{
				// Setting isMelee first means any move ends in a teleport rather than a new think.
				isMelee = true;
				enableTeleport ();
		}
	
		// status function
		/* fix to hardcode */
		public override void addStatus (int statusID)
		{
				base.addStatus (statusID);
				if (statusID == 67) {
						myBodyRender.material = mySkinMaterial [1];
				}
		}
		protected override void statusProcess ()
		{
				// Comparing before and after base.statusProcess catches the frame on which status
				// 21 ends, and the skin set by status 67 is then reverted.
				bool isHPBegin = myStatusManager.isStatusActivate (21);
			
				base.statusProcess ();
			
				if (isHPBegin && !myStatusManager.isStatusActivate (21)) {
						myBodyRender.material = mySkinMaterial [0];
				}
		}
	

}
