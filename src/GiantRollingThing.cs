/*
 * Defines a rolling enemy whose special attack is a charge. spAttackAction starts a short run-up,
 * and processAttack then marks the roll ready and pushes the body forward with a large force.
 * While Status is 10, CollisionFunction damages whatever the body runs into. processAttack also
 * times the melee and range hits against their animation lengths, gating each hit by its own
 * cooldown timer.
 */
using UnityEngine;

/// <summary>
/// 滾動者 怪物
/// </summary>
public class GiantRollingThing : Enemy
{
		// temp;
		private float spAttTimer;
		private bool isSpAttReady;
		
		// unity func
		public override void init (bool isFadeIn)
		{
				if(myEnemyID<=0) myEnemyID = 2;
				radius = 1.6f;
				myHpBarOffset = new Vector3 (0, 2.75f, 0);
			
				// Animation names, projectile paths and thinking times are set after base.init, so
				// they override any values it assigns to these fields.
				base.init (isFadeIn);
		
		
				bulletPath = "eff-bullet_enemy";
				laserPath = "eff-laser";
			
				melee_animteName = "attack01_e001";
				spAttack_animteName = "attack02";
				range_animteName = "attack03";
			
				bulletScale = 10f;
				minThinkingTime = 1f;
				maxThinkingTime = 1.5f;
		}
		
		// ai
		protected override void thinkAction ()
		{
				base.thinkAction ();
				myAnim.CrossFade ("idle");
		}
		
	
		// behavior function
		protected override void attack2Action (GameObject targetObj)
		{
				myAnim.CrossFade (range_animteName);
		
				// The extra 1.15 s matches the offset used in processAttack's range-attack
				// thresholds.
				attackTimer = myAnim [range_animteName].length + 1.15f;
				haveAction = true;
			
				mySpAttDmg = (int)(myMentalDmg [0] * myStatusDmg);
		}
		// 衝撞
		protected override void spAttackAction (GameObject targetObj)
		{
				myAnim [spAttack_animteName].time = 0f;
			
				animation [run_animteName].speed = 3.5f;
				// A 0.5 s run-up is added to attackTimer, so the full spAttack length remains when
				// it ends and processAttack can then mark the roll ready.
				spAttTimer = 0.5f;
				isSpAttReady = false;
				myAnim.CrossFade (run_animteName);
			
				attackTimer = myAnim [spAttack_animteName].length + spAttTimer;	
		
				GameObject effObj = EffectManager.getInstance ().createEffectAtPoint ("eff-roll", gameObject.transform.position, myAnim [spAttack_animteName].length);
				effObj.transform.Rotate (new Vector3 (0, gameObject.transform.eulerAngles.y, 0));
				effObj.transform.localScale = transform.localScale;
				effObj.transform.parent = transform;
		
				haveAction = true;
			
				mySpAttDmg = (int)(myPhysicalDmg [1] * myStatusDmg);	
		}
	
		// 受擊等待時不能有動畫
		public override void runHitAnimate (bool isKnockBack, int reduceDmg)
		{
				// During status 10 a hit keeps the roll's animation running.
				if (Status == 10) {
						return;
				}
				base.runHitAnimate (isKnockBack, reduceDmg);
		}
		
		protected override bool processAttack ()
		{
				if (Status == 2 || Status == 9 || Status == 10) {
						// prevTimer lets each threshold below fire once, on the frame the
						// countdown crosses it.
						float prevTimer = attackTimer;
						if (attackTimer > 0) {
								attackTimer -= Time.deltaTime;
						} else {
								startThink ();
								if (!gameObject.rigidbody.isKinematic) {
										rigidbody.velocity = Vector3.zero;
										if (fixRotation) {
												fixRotation = false;
										}
								}
						}
						if (Status == 2) {
								// With a 1 s melee animation the hit moment is at timer 0.4, which
								// is 0.6 s in. If myPAttTimer is still cooling down, false is
								// returned.
								if (prevTimer > myAnim [melee_animteName].length * 0.4f && attackTimer <= myAnim [melee_animteName].length * 0.4f) {
										if (myPAttTimer <= 0) {
												myPAttTimer = myPAttFreq;
										} else {
												return false;
										}
								}
						}
					
					
						if (Status == 9) {
								// range attack
								rotateToTarget (target);
								gameObject.rigidbody.velocity = Vector3.zero; 
								// The timer starts at length + 1.15, so this threshold comes 5
								// percent into the animation: length 2 gives 3.05, which is 0.1 s
								// after the start. Rotation is then fixed at 20 percent, at 2.75.
								if (prevTimer > myAnim [range_animteName].length * 0.95f + 1.15f && attackTimer <= myAnim [range_animteName].length * 0.95f + 1.15f) {
										// dmg
										if (myMAttTimer <= 0) {
												myMAttTimer = myMAttFreq;
										} else {
												return false;
										}
								}
				
								if (prevTimer > myAnim [range_animteName].length * 0.8f + 1.15f && attackTimer <= myAnim [range_animteName].length * 0.8f + 1.15f) {
										fixRotation = true;
								}
			
						}
				
						if (Status == 10) {
								// motion control
								if (spAttTimer > 0) {
										spAttTimer -= Time.deltaTime;
										myAnim.CrossFade (run_animteName);
								} else if (!isSpAttReady) {
										// This becomes true on the first frame after the run-up,
										// since attackTimer began at length + 0.5.
										if (attackTimer < myAnim [spAttack_animteName].length) {
												isSpAttReady = true;
												PlaySoundEffect ("Enemies03c"); // special sound effect
										}
								} else {
										myAnim.CrossFade (run_animteName);
										if (prevTimer > myAnim [spAttack_animteName].length * 0.75f && attackTimer <= myAnim [spAttack_animteName].length * 0.75f) {
												if (mySAttTimer <= 0) {
														// The push points along yaw minus 90 degrees, the
														// body's local -X axis: yaw 90 gives (0, 0, 1).
														float forwardX = 1f * Mathf.Sin ((transform.eulerAngles.y - 90) * Mathf.Deg2Rad);
														float forwardZ = 1f * Mathf.Cos ((transform.eulerAngles.y - 90) * Mathf.Deg2Rad);
														Vector3 fromTargetVec = new Vector3 (forwardX, 0f, forwardZ);
														gameObject.rigidbody.AddForce (fromTargetVec * 100000);
														mySAttTimer = mySAttFreq;
														PlaySoundEffect ("Enemies03c"); // special sound effect
												} else {
														return false;
												}
										}
								}
						}
				}		
				return true;
		}
	
		protected override void CollisionFunction (Collision collision)
		{
				MainChar temp = (MainChar)collision.gameObject.GetComponent ("MainChar");
				if (temp != null && Status == 10) {
						Vector3 dir = collision.gameObject.transform.position - transform.position;
						dir = dir.normalized;
						// Forcing y to -1 tilts the hit downward, and the recoil below then also
						// lifts this body: dir (0.6, 0, 0.8) gives a push of (-24000, 40000,
						// -32000).
						dir = new Vector3 (dir.x, -1f, dir.z);
						if (temp.getHit (dir, mySpAttDmg, false)) {
								temp.crushByOther (dir, 7.0f);
						}
						aiTimer = 0;
						gameObject.rigidbody.AddForce (dir * -40000);
				} else if (collision.gameObject.tag.CompareTo ("Enemy") == 0 && Status == 10) {
						Enemy monster = collision.gameObject.GetComponent<Enemy> ();
						monster.setCanKB (true);
						// Other enemies take one tenth of the charge damage, so 300 becomes 30,
						// and are made able to be knocked back.
						monster.getHit (true, (int)(mySpAttDmg / 10f), 1, null);
				}
		}
	
		protected override void attack1Action (GameObject targetObj)
		{
				base.attack1Action (targetObj);
		
				// An existing bite effect is reused and only reattached.
				if (biteEff == null) {
						biteEff = EffectManager.getInstance ().createEffectAtPoint ("eff-bite", transform.position, 1);
						biteEff.transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
						biteEff.transform.localScale = transform.localScale;
				}
				biteEff.transform.parent = transform;
		}

		protected override void rotateToTarget (GameObject target)
		{
				// Heading stays locked during status 10, so the charge keeps the direction
				// processAttack pushes along.
				if (Status != 10) {
						base.rotateToTarget (target);
				}
		}
}
