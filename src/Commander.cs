/*
 * Runs a large commander enemy whose melee and ranged hits are settled by geometry rather than
 * colliders. Each attack action stores the player object, and the melee and ranged actions also
 * store the player's position at that moment in oldCharPos. attackPlayer and Attack3Damage later
 * compare that stored position with the current one, measuring the angle the player has moved as
 * seen from the commander, and deal damage only when distance and angle fall inside a window.
 * processAttack also stops the child particle systems while the commander runs in and plays them
 * while it lies, and processRotate turns the body at half the usual rotation speed.
 */
using UnityEngine;

using System;


public class Commander : Enemy {

	private float spAttTimer;
	private float playSound;
	
	private bool isSpAttReady;
	private GameObject PlayerObj;
	private GameObject eff;
	private GameObject eff2;
	
	public int SpMyDmg = 150;

	/// <summary>
	/// Reach of the melee check in attackPlayer.
	/// </summary>
	protected float Thisradius = 9.5f;
	protected float SpRadius = 18f;
	/// <summary>
	/// Base distance of the ranged check in Attack3Damage.
	/// </summary>
	protected float att2Radius = 16f;

	/// <summary>
	/// Player position taken when a melee or ranged attack starts, compared with the live position
	/// when damage is applied.
	/// </summary>
	protected Vector3 oldCharPos;
	
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0) {
			myEnemyID = 25;
		}
		radius = 3.6f;
		myHpBarOffset = new Vector3(0.0f, 4.5f, 0.0f);
		base.init(isFadeIn);

		minThinkingTime = 1.2f;
		maxThinkingTime = 1.8f;

		melee_animteName = "e015-attack01";
		range_animteName = "e015-attack03";
		spAttack_animteName = "e015-attack02";

	}
	
	protected override void thinkAction ()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	protected override bool processAttack ()
	{
		// Particles are stopped or played on every call while in these states, not just on entry.
		if (Status == AI_RUN_IN) {
		    ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particle in ps)
			{
			   particle.Stop();
			}		
			
		}
		else if (Status == AI_LIE) {
		    ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particle in ps)
			{
			   particle.Play();
			}	
		}
		if (Status == AI_ATTACK_MELEE || Status == AI_ATTACK_RANGE || Status == AI_ATTACK_SPECIAL) {
			float prevTimer = attackTimer;
			if (attackTimer > 0) {
				attackTimer -= Time.deltaTime;
			}
			else {
				startThink();
			}
			
			// Unlike the carrier, this 40 percent crossing check on the melee clip applies to all
			// three attack states.
			if (prevTimer > myAnim[melee_animteName].length * 0.4f && attackTimer <= myAnim[melee_animteName].length * 0.4f) {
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
	
	public override void processRotate ()
	{
		if(Status == AI_LIE ||Status == AI_RUN_IN){
			return;
		}
		float relativeSpeed = 0.5f;
		// Each step is capped by the remaining difference so it never overshoots, e.g. diff 10 and
		// step 3 turns 3, diff 2 turns only 2.
		float diff = boundRotation(myTargetRotation - myCurrRotation);
		float speed = GlobalRes.ROTATION_SPEED * relativeSpeed;
		if (diff > 0) {
			myCurrRotation = Mathf.Min(myCurrRotation + speed * Time.deltaTime, myCurrRotation + diff);
		}
		else {
			myCurrRotation = Mathf.Max(myCurrRotation - speed * Time.deltaTime, myCurrRotation + diff);
		}
		myCurrRotation = boundRotation(myCurrRotation);
		// The body is only re-posed when no attack is running, so it keeps facing its attack
		// direction.
		if (!haveAction) {
			base.gameObject.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
			base.gameObject.transform.RotateAround (new Vector3(0.0f, 1.0f, 0.0f), myCurrRotation);
			base.gameObject.transform.Rotate(new Vector3(0, -90+myCurrRotation, 0));
		}
	}

	protected virtual void rangeAttack(GameObject targetObj){
			myAnim.CrossFade(range_animteName);
			attackTimer = myAnim[range_animteName].length;
			haveAction = true;
			// Stored so Attack3Damage can later move this effect back onto the commander.
			eff2 = EffectManager.getInstance().createEffectAtPoint("eff-e015-a3", transform.position, 2f);

			// Only a target tagged Player is recorded for the later damage step.
			if(targetObj.tag == "Player"){
				PlayerObj = targetObj;
				MainChar pCharScript = PlayerObj.GetComponent<MainChar>();
				oldCharPos = pCharScript.gameObject.transform.position;
				}
	}

	
	protected override void attack2Action (GameObject targetObj)
	{
			rangeAttack (targetObj);
	}
	
	protected override void spAttackAction (GameObject targetObj)
	{
			myAnim.CrossFade(spAttack_animteName);
			attackTimer = myAnim[spAttack_animteName].length;
			haveAction = true;

			if(targetObj.tag == "Player"){
				PlayerObj = targetObj;
				}

	}
	
	protected override void attack1Action (GameObject targetObj)
	{
			base.attack1Action(targetObj);

			if(targetObj.tag == "Player"){
				PlayerObj = targetObj;
				MainChar pCharScript = PlayerObj.GetComponent<MainChar>();
				oldCharPos = pCharScript.gameObject.transform.position;
			}
	}

	/// <summary>
	/// Needs PlayerObj from an earlier attack action. a, b and c form a triangle, and the law of
	/// cosines gives the angle at the commander between the player's old and current positions; y
	/// is taken from the player so height does not count.
	/// </summary>
	public void attackPlayer(){
		if(PlayerObj.tag == "Player"){
			MainChar pCharScript = PlayerObj.GetComponent<MainChar>();
			Vector3 charPos = pCharScript.gameObject.transform.position;
			Vector3 thisPos = new Vector3(transform.position.x, charPos.y, transform.position.z);
			
			float a = Vector3.Distance(oldCharPos , charPos);
			float b = Vector3.Distance(thisPos , oldCharPos);
			float c = Vector3.Distance(thisPos , charPos);
			float cosA = (b*b+c*c-a*a)/(2*b*c);
			float angleA = Mathf.Acos(cosA) * Mathf.Rad2Deg;

			attack1Eff ();

			// Allowed angle shrinks with distance: c 8.5 allows under 45 degrees, c 9 under 22.5,
			// and c beyond 9.5 never hits.
			if( Thisradius - c >= 0 && angleA < 45 * (Thisradius - c) ){

				Vector3 dir = charPos - thisPos; 
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
				// The seal status is added only when status 10 is not already active.
				if(!MainCharStat.getInstance().myStatusManager.isStatusActivate(10)){
					pCharScript.addStatus(STATUS_TYPE_SEAL);
				}

				// Next excludes its upper bound, so the roll is 70..129 percent, e.g. physical 100
				// gives 70 to 129.
				float numR = GlobalRes.m_rand.Next(70,130);
				int dmg = (int)(myPhysicalDmg[0]*myStatusDmg*numR/100f);

				if(pCharScript.getHit(Vector3.zero, dmg, false)){
					
				}
			}
		}
	}

	private void attack1Eff(){

		eff = EffectManager.getInstance().createEffectAtPoint("eff-e015-a1",transform.position,2f);
		eff.transform.rotation = this.gameObject.transform.rotation;

		eff.transform.rotation = this.gameObject.transform.rotation;
		
		eff.transform.Rotate(new Vector3(0,90,0));


	}

	private void spDamage(){
		
	
	}
	
	/// <summary>
	/// Same triangle as attackPlayer, but the hit needs att2Radius - c in [1.5, 11.5), so c lies
	/// above 4.5 and at most 14.5, and an angle under 16 degrees; e.g. c 10 gives 6 and passes.
	/// Damage uses mental rather than physical damage.
	/// </summary>
	private void Attack3Damage(){
		if(PlayerObj.tag == "Player"){
			MainChar pCharScript = PlayerObj.GetComponent<MainChar>();
			Vector3 charPos = pCharScript.gameObject.transform.position;
			Vector3 thisPos = new Vector3(transform.position.x, charPos.y, transform.position.z);
			
			float a = Vector3.Distance(oldCharPos , charPos);
			float b = Vector3.Distance(thisPos , oldCharPos);
			float c = Vector3.Distance(thisPos , charPos);
			float cosA = (b*b+c*c-a*a)/(2*b*c);
			float angleA = Mathf.Acos(cosA) * Mathf.Rad2Deg;

			eff2.transform.position = this.gameObject.transform.position;
			eff2.transform.rotation = this.gameObject.transform.rotation;
			eff2.transform.Rotate(new Vector3(0,90,0));
			
			Debug.Log(att2Radius - c + ":" + angleA);
			if( att2Radius - c < 11.5f && angleA < 16 && att2Radius - c >= 1.5f){
				UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
				float numR = GlobalRes.m_rand.Next(70,130);
				int dmg = (int)(myMentalDmg[0]*myStatusDmg*numR/100f);
				pCharScript.getHit(Vector3.zero, dmg, false);
			}

		}
	}
	
	
	void FixedUpdate () 
	{	
		processFade();
		statusProcess();
		processStatusDamage();
		playFootStep();
	}
	
	void playFootStep(){
		if(!myAnim.IsPlaying(run_animteName) || !myAnim.IsPlaying("idle")){ return; }
		if(playSound > 0f) playSound -= Time.deltaTime;
		else{
			playSound = 0.7f;
			SoundManager.getInstance().PlaySoundEffect("Enemies13_2", transform.position);
		}
	}
}
