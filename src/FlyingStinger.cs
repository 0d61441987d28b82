/*
 * Defines an enemy that explodes on death. Either a status-damage death or handleDie, followed by
 * the ko animation's length, leads to waveRelease. waveRelease plays the explode animation once
 * and halts further processing. expolde, placed with the animation events, spawns the blast effect
 * and an effect area, drops items and removes the enemy from its spawn point.
 */
using UnityEngine;

public class FlyingStinger : Enemy
{
		// val
		public GameObject myEffectArea;
		
		public bool isWaveRelease;
		protected float myWaveTimer;
		protected string waveRelease_animateName = "explode_e009";

		protected float myEffAreaRadius = 6.0f;

		// unity func

		public override void init (bool isFadeIn)
		{
				// Runs before base.init, so the defaults it sets, including myEnemyID 15 when none
				// was given, are already in place for the base setup.
				selfSetup ();
				base.init (isFadeIn);
		}
		
		protected virtual void selfSetup ()
		{
				myHpBarOffset = new Vector3 (0, 2.2f, 0);
				if(myEnemyID<=0)
					myEnemyID = 15;
		
				radius = 0.7f;
				ko_animteName = "ko_e009";
				melee_animteName = "attack01_e009";
				minThinkingTime = 0.8f;
				maxThinkingTime = 1.2f;
		
				myEffAreaRadius = 6;
				isWaveRelease = false;
		}
		
		// ai
		protected override void thinkAction ()
		{
				base.thinkAction ();
				myAnim.CrossFade ("idle");
		}

		// behavior function
		protected override void handleDie ()
		{
				DestroyHpBar ();
				// isDie stops this block from running twice. A death already handled by
				// StatusDamageAddOn also skips it, including the exp gain and the kill record.
				if (!isDie) {
						isDie = true;
						gameObject.layer = LayerMask.NameToLayer ("DeathObj");
						myAnim.CrossFade (ko_animteName);
						// give player exp	
						playerGainExp (transform.position);
						Status = 4;
					
						// timerControl counts this down and calls waveRelease when the ko
						// animation would have finished.
						myWaveTimer = myAnim [ko_animteName].length;
					
						// arena section
						Game.getInstance ().updateKillRecord (this);
				}	
		}

		// status function

		protected override void StatusDamageAddOn ()
		{
				if (curHp <= 0 && !isDie) {
						isDie = true;
						waveRelease ();
				}
		}
		
		// trigger function

		protected virtual void waveRelease ()
		{
				// safety 
				if (isWaveRelease) {
						return;
				}
				
				// Called while still alive, the enemy gets up instead of exploding.
				if (!isDie || curHp > 0) {
						getupEvent ();
						return;
				}

				// Setting the flag before playing makes the explode animation start only once,
				// even if both death paths reach waveRelease.
				isWaveRelease = true;
				myAnim.Stop ();
				myAnim.Play (waveRelease_animateName);			
		}	

		// heart beart process
		public override void process ()
		{
				// While the explode animation runs, base.process is skipped, so the base heartbeat
				// does not run.
				if (isWaveRelease) {
						// wait for animate finish
						return;
				}
				base.process ();
		}
	
		// animation event

		protected void enableWave ()
		{
		}		
		
		public void expolde ()
		{
		     GameObject effObj = EffectManager.getInstance().createEffectAtPoint("eff-e009-explode",transform.position,3);
        		effObj.transform.eulerAngles = new Vector3(-90.0F,0f,0f);
        		effObj.transform.localScale = this.transform.localScale/2;
        		StingerExplode effClass = effObj.GetComponent<StingerExplode>();
        		// Blast damage is a fifth of mental damage times myStatusDmg: 50 and 1.5 give 15.
        		effClass.setDamage((int)(myMentalDmg[0]*myStatusDmg*0.2f));
				GameObject theEffectAreaObj = (GameObject)GameObject.Instantiate (myEffectArea, transform.position, Quaternion.identity);
					EffectAreaAddStatus theEff = theEffectAreaObj.GetComponent<EffectAreaAddStatus> ();
					if (theEff) {
							theEff.myRadius = myEffAreaRadius;
							theEff.init ();
					}
					SpawnPoint sPoint = SpawnPointManager.getInstance ().getSpawnPointByID (SpwanID);
					dropItem ();
					sPoint.removeMonster (this);
		
		}
	

		protected override int calActualMeleeDamage ()
		{
				// Melee damage is 80 to 120 percent of mental damage times myStatusDmg, truncated
				// to int: 50 and 1 give 40 to 60.
				return (int)Random.Range (myMentalDmg [0] * myStatusDmg * 0.8f, myMentalDmg [0] * myStatusDmg * 1.2f);
		}

		protected override bool dualDmgToCharacter (GameObject targetObj, float dist)
		{
				int totalDmg = calActualMeleeDamage ();
				Vector3 angle = calAngle (targetObj.transform.position, dist);
			
				MainChar targetScript = (MainChar)targetObj.GetComponent ("MainChar");
				if (targetScript != null) {
						// Returns whether getHit reports a hit, and a target without MainChar
						// counts as a miss.
						return targetScript.getHit (angle, totalDmg, true);
				}
				return false;
		}

		protected override void attack1Action (GameObject targetObj)
		{
				base.attack1Action (targetObj);
			    GameObject effObj = EffectManager.getInstance().createEffectAtPoint("eff-e009-a1",transform.position,1);
			    effObj.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			    effObj.transform.localScale = transform.localScale;
			    // Parented so the attack effect follows the enemy.
			    effObj.transform.parent = transform;
		}

		// trigger timer
		protected override void timerControl ()
		{
				// Counts down only while dead, so the timer set by handleDie cannot fire on a
				// living enemy.
				if (myWaveTimer > 0 && isDie) {
						myWaveTimer -= Time.deltaTime;
						if (myWaveTimer <= 0) {
								waveRelease ();
						}
				}
				base.timerControl ();
		}
}
