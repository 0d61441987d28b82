/*
 * Runs a carrier enemy that keeps up to maxChild CrystalSpider followers and fires one kind of
 * bullet. Its own ranged and special attacks play an animation, attach an effect and hold
 * attackTimer, which processAttack counts down until the AI thinks again. summonMob fills the
 * child list, and RemoveChild and handleDie keep that list in step with the spiders. Every
 * FixedUpdate the carrier first hands its target to each child and then runs each child's process,
 * so the spiders need no FixedUpdate driving of their AI from elsewhere.
 */
using UnityEngine;

public class Carrier : Enemy {

	public GameObject myMob;
	private float spAttTimer;
	private float playSound;
	private bool isSpAttReady;
	/// <summary>
	/// Upper bound on tracked children; summonMob spawns only the shortfall and spAttackAction does
	/// nothing once it is reached.
	/// </summary>
	private int maxChild = 4;

	/// <summary>
	/// Holds the CrystalSpider scripts added by summonMob; handleDie and getHit cast each entry
	/// back to CrystalSpider.
	/// </summary>
	private System.Collections.ArrayList myChildList = new System.Collections.ArrayList();

	/// <summary>
	/// The enemy ID falls back to 13 only when none was assigned. Fields set after base.init
	/// override anything base.init put in them.
	/// </summary>
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0) {
			myEnemyID = 13;
		}
		radius = 1.5f;
		myHpBarOffset = new Vector3(0.0f, 2.2f, 0.0f);
		base.init(isFadeIn);
		
		bulletPath = "eff-e007-a02-projectile";
		
		melee_animteName = "attack01_e007a";
		spAttack_animteName = "attack03_e007a";
		range_animteName = "attack02_e007a";
		
		bulletScale = 2f;
		
		minThinkingTime = 0.8f;
		maxThinkingTime = 1.2f;
	}
	
	protected override void thinkAction ()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}

	protected override void attack2Action (GameObject targetObj)
	{
		myAnim.CrossFade(range_animteName);
		// Holds the AI in the attack state for the clip plus an extra 1.15 seconds.
		attackTimer = myAnim[range_animteName].length + 1.15f;
		
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-e007-a02", transform.position, 1f);
		eff.transform.eulerAngles = transform.eulerAngles;
		// Parenting makes the effect follow the carrier while the attack plays.
		eff.transform.parent = transform;
		
		haveAction = true;
		
		// Damage carried by the next bullet from shotBullet, e.g. mental 40 times a status
		// multiplier of 1.5 gives 60.
		mySpAttDmg = (int)(myMentalDmg[0] * myStatusDmg);
		
	}
	
	protected override void spAttackAction (GameObject targetObj)
	{
		// With the list full there is no animation, no timer and haveAction stays unset.
		if(myChildList.Count >= maxChild){
			return;
		}
		
		// Rewinds the clip so a repeat summon plays from the start.
		myAnim[spAttack_animteName].time = 0;
		myAnim.CrossFade(spAttack_animteName);
		// spAttTimer is never assigned in this class, so it stays 0 and the hold equals the clip
		// length.
		attackTimer = myAnim[spAttack_animteName].length + spAttTimer;
		
		GameObject eff = EffectManager.getInstance().createEffectAtPoint("eff-e007-a03", transform.position, 1f);
		eff.transform.eulerAngles = transform.eulerAngles;
		eff.transform.parent = transform;
		
		haveAction = true;
		
		
	}
	
	protected override bool processAttack ()
	{
		if (Status == AI_ATTACK_MELEE || Status == AI_ATTACK_RANGE || Status == AI_ATTACK_SPECIAL) {
			float prevTimer = attackTimer;
			// When the hold runs out the AI goes back to thinking, stops sliding and releases any
			// rotation lock.
			if (attackTimer > 0) {
				attackTimer -= Time.deltaTime;
			}
			else {
				startThink();
				rigidbody.velocity = Vector3.zero;
				if (fixRotation) fixRotation = false;
			}
			
			// Only melee checks the one frame where the countdown crosses 40 percent of the melee
			// clip; on that frame false is returned unless myPAttTimer has run out, in which case
			// it is rearmed to myPAttFreq.
			if (Status == AI_ATTACK_MELEE && prevTimer > myAnim[melee_animteName].length * 0.4f && attackTimer <= myAnim[melee_animteName].length * 0.4f) {
				if (myPAttTimer <= 0f) {
					myPAttTimer = myPAttFreq;
				}
				else{ 
					return false;
				}
			}
		}
		return true;
	}
	
	private void shotWeb(){
		shotBullet(true);
	}
	
	protected override void shotBullet(bool isMental)
	{
		GameObject bulletPrefab= GeneralResourceManager.getInstance().getEBulletObject(bulletPath);
		float aDir = transform.eulerAngles.y;
		float range=1f;
		aDir = aDir - 90;
		// Direction is the yaw minus 90 degrees on the ground plane, e.g. yaw 90 gives (0, 0.2, 1)
		// after the lift is added.
		float direX = range * Mathf.Sin(aDir * Mathf.Deg2Rad);
		float direZ = range * Mathf.Cos(aDir * Mathf.Deg2Rad);
		// Spawns half the radius (0.75) above the pivot.
		GameObject bullet = (GameObject)Instantiate(bulletPrefab, new Vector3(transform.position.x, transform.position.y+(radius/2), transform.position.z), Quaternion.identity);
		EnemyBullet bulletScript = bullet.GetComponent<EnemyBullet>();
		bulletScript.setDamage(mySpAttDmg,isMental);
		bulletScript.setScale (bulletScale);
		bullet.transform.Rotate(new Vector3(0, transform.eulerAngles.y,-13f));
        Vector3 dir = new Vector3(direX, 0.2f, direZ);
		Vector3 amount = 10000 * dir;
		bullet.rigidbody.AddForce(amount);
	}
	
	private void summonMob(){
		// Spawns only the shortfall, e.g. 1 live child gives 3 new ones.
		int amount = maxChild - myChildList.Count;
		for(int i=0 ; i < amount ; i++){
			GameObject spiderObj = (GameObject)Instantiate(myMob,
												transform.position+new Vector3(Random.Range(-2,2), Random.Range(0,0), Random.Range(-2,2)),
												Quaternion.identity);
			CrystalSpider spiderObjScript = spiderObj.GetComponent<CrystalSpider>();
			if(spiderObjScript!=null){
				// myQueen must be set before calOffset, which measures nothing without it. Spawns
				// lacking CrystalSpider are not tracked.
				spiderObjScript.myQueen = this;
				spiderObjScript.setStartLocation(transform.position);
				myChildList.Add(spiderObjScript);
				spiderObjScript.init(false);
				spiderObjScript.calOffset();
			}
		}
	}
	
	public void RemoveChild(CrystalSpider child){
		myChildList.Remove(child);
	}

	protected override void handleDie ()
	{
		base.handleDie();
		// myQueen is cleared before each hit so the spider's own handleDie does not call
		// RemoveChild during this loop.
		for(int i=myChildList.Count-1 ; i>=0 ; i--){
			CrystalSpider childScript = (CrystalSpider)myChildList[i];
			childScript.myQueen = null;
			childScript.curHp = 0;
			childScript.forceHit(1,0);
		}
	}
	
	private void ProcessChild () {
		
		foreach (Enemy childScript in myChildList)
		{
			// Each tick moves every child's start location to a fresh random point within -3..2 of
			// the carrier, then runs that child's AI.
			childScript.setStartLocation(transform.position+new Vector3(Random.Range(-3,3), Random.Range(0,0), Random.Range(-3,3)));
			childScript.process();
		}
	}
	
	#region Event Handle  == Event == Handle ==
	

	public override bool getHit (bool willknockBack , int dmg, int attackType, GameObject attacker)
	{
		bool output = base.getHit(willknockBack , dmg, attackType, attacker);
		// Turns every child onto whoever hit the carrier.
		for(int i=0 ; i<myChildList.Count ;i++){
			CrystalSpider childScript = (CrystalSpider)myChildList[i];
			childScript.setTarget(attacker);
		}
		return output;
	}


	#endregion
	
	#region Defaul == Default == Defaul
	
	void FixedUpdate () 
	{		
		// ControlChild runs before ProcessChild so children act on the carrier's current target in
		// the same tick.
		ControlChild();
		ProcessChild();
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}
	
	private void ControlChild(){
		foreach (Enemy childScript in myChildList)
		{
			childScript.setTarget(target);
		}
	}
	
	void playFootStep(){
		// Plays the step sound at most every 0.7 seconds while the run clip plays.
		if(!myAnim.IsPlaying(run_animteName)){ return; }
		if(playSound > 0f) playSound -= Time.deltaTime;
		else{
			playSound = 0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies08e3", transform.position);
		}
	}
	
	#endregion
}
