/*
 * Large missile-firing enemy that handles both of its attacks inside processAttack. On the frame
 * the timer crosses 55 percent of the animation length, it fires one large missile for the range
 * attack or sets isSpAttack for the special attack. shotSpAttack then turns isSpAttack into five
 * small missiles sprayed in random flat directions on that same frame. The body is held still
 * during both attacks. On death it spawns numOfSon copies of son before the base death handling
 * runs.
 */
using UnityEngine;

public class BigPileofSomething : Enemy
{
	/// <summary>
	/// Resource name of the small missiles the special attack scatters.
	/// </summary>
	private string SpBulletPath = string.Empty;
	
	/// <summary>
	/// Number of small missiles in each special volley.
	/// </summary>
	private int shootCountMax = 5;
	
	/// <summary>
	/// Set on the special attack's hit frame and cleared by shotSpAttack once the volley is fired.
	/// </summary>
	private bool isSpAttack = false;
	public GameObject son;
	public int numOfSon;
	
	// Use this for initialization
	public override void init (bool isFadeIn)
	{
		if (myEnemyID <= 0)
		{
			myEnemyID = 7;
		}
		
		radius = 2.5f;
		
		myHpBarOffset = new Vector3 (0, 3.75f, 0);
		
		base.init (isFadeIn);

		bulletPath = "eff-missle-large";
		SpBulletPath = "eff-missle-small";

		spAttack_animteName = "attack02";
        range_animteName    = "attack01";
		getUp_animteName = "idle";
		//生成途中に巨大化するため、生成時点で普通に生成する
		
		bulletScale = this.transform.localScale.x*2.0f;
		
		minThinkingTime = 0.2f;
		maxThinkingTime = 0.4f;
		run_animteName = "run01";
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
		attackTimer = myAnim[range_animteName].length;
		haveAction = true;
		
		// Range damage is fixed when the attack starts; the missile itself is fired later, in
		// processAttack.
		mySpAttDmg = (int)(myMentalDmg[0]*myStatusDmg);
		
		SoundManager.getInstance().PlaySoundEffect("Enemies05b",transform.position);
		
		GameObject effTemp = EffectManager.getInstance().createEffectAtPoint("eff-missle02",base.gameObject.transform.position, 1.8f);
		effTemp.transform.eulerAngles = this.transform.eulerAngles;
		effTemp.transform.localScale = this.transform.localScale;
	}
	
	protected override void spAttackAction(GameObject targetObj)
	{
		myAnim.CrossFade(spAttack_animteName);
		attackTimer = myAnim[spAttack_animteName].length;
		haveAction = true;
		
		// Special damage goes through valueLeveled, unlike the range damage.
		mySpAttDmg = valueLeveled((int)(myMentalDmg[1]*myStatusDmg));
		
		SoundManager.getInstance().PlaySoundEffect("Enemies05b",transform.position);
		
		GameObject effTemp = EffectManager.getInstance().createEffectAtPoint("eff-missle01",base.gameObject.transform.position, 1.0f);
		effTemp.transform.eulerAngles = this.transform.eulerAngles;
		effTemp.transform.localScale = this.transform.localScale;
		// This effect is parented to the enemy so it moves with it.
		effTemp.transform.parent = this.gameObject.transform;
	}
	
	
	//こいつの攻撃は数が多いので、コールバックで処理をみたら時間がかかります
	//　なのでこいつのAI処理はこいつの中で済ませるようにしました
	//中身は非常に単純で
	// 　攻撃モーションが始まったら、それぞれのカウンター見て
	// フレームが指定した値よりも小さかったら、（攻撃タイマーを進めたとき、攻撃タイマーが最後にting処理されたときよりもちいさかったら）
	// ていうかんじです　あとは弾を撃つだけ
	
	protected override bool processAttack()
	{
		if (Status == D.ESTATUS_MIDLE_ATTACK ||
			Status == D.ESTATUS_SP_ATTACK)
		{
			//攻撃した後で下の値に変更
			float BeforeattTimer = attackTimer;
					
			if (attackTimer> 0)
			{
				attackTimer -= Time.deltaTime;
			}
			else
			{
				startThink();
				// Velocity is only written when the body is not kinematic.
				if(!gameObject.rigidbody.isKinematic){
					rigidbody.velocity = Vector3.zero;
					if(fixRotation)
					{
						fixRotation = false;
					}
				}
			}
			
			if (Status == D.ESTATUS_MIDLE_ATTACK)
			{
				// The body is held still on every frame of either attack.
				gameObject.rigidbody.velocity = Vector3.zero;
				
				// Example: with a 2 s animation the shot comes on the frame crossing 1.1 s left,
				// 0.9 s in; if myMAttTimer is still running, false is returned and no missile is
				// fired.
				if (BeforeattTimer > myAnim[range_animteName].length*0.55f
				  && attackTimer <= myAnim[range_animteName].length*0.55f)
				{
					if (myMAttTimer <= 0)
					{
						shotBullet(true);
						myMAttTimer = myMAttFreq;
					}
					else
					{
						return false;
					}
				}
				
				if (BeforeattTimer >myAnim[range_animteName].length*0.0f
				  && attackTimer <= myAnim[range_animteName].length*0.4f)
				{
					fixRotation = true;
				}
				
			}
			else if (Status == D.ESTATUS_SP_ATTACK)
			{
				gameObject.rigidbody.velocity = Vector3.zero;
				
				if (BeforeattTimer > myAnim[spAttack_animteName].length*0.55f
				  && attackTimer <= myAnim[spAttack_animteName].length*0.55f)
				{
					if (mySAttTimer <= 0)
					{
						isSpAttack = true;
						mySAttTimer = mySAttFreq;
					}
					else
					{
						return false;
					}
				}
				
				if (BeforeattTimer >myAnim[spAttack_animteName].length*0.0f
				  && attackTimer <= myAnim[spAttack_animteName].length*0.4f)
				{
					fixRotation = true;
				}
				
			}
		}
		
		// Runs every frame whatever the status, and does nothing unless isSpAttack was set.
		shotSpAttack();
		
		return true;
		
	}
	
	protected void shotSpAttack()
	{
		if(!isSpAttack){
			return ;
		}
		
		for(int i = 0; i < shootCountMax; i++)
		{
			shotSpBullet(true);	
		}
		isSpAttack = false;
	}
	
	protected override void handleDie()
	{	
		for(int i=0;i<numOfSon;i++){
			
			// Each son is added through the spawner at this enemy's position, before
			// base.handleDie runs.
			GameObject tmp = spawnClass.AddMonster(son,base.gameObject.transform.position,radius);
			Enemy temp = tmp.GetComponent<Enemy>();
			
			if(temp)
			{
				temp.setStartLocation(spawnClass.gameObject.transform.position);
			}
		}
		base.handleDie();
	}
	
	/**
	 * 弾を発射する
	 */
	protected void shotSpBullet(bool isMental)
	{
		GameObject tempObj = GeneralResourceManager.getInstance().getEBulletObject(SpBulletPath);
		
		float tmpY = this.transform.eulerAngles.y;
		
		
		tmpY -= 90.0f;
		
		// Missiles start half the radius above the enemy's pivot.
		GameObject tempPlayer = (GameObject) Instantiate(tempObj,new Vector3(this.transform.position.x,
																this.transform.position.y + radius/2.0f,
																this.transform.position.z),
																Quaternion.identity);
																
		e003bBullet tempBullet = tempPlayer.GetComponent<e003bBullet>();
		
		tempBullet.setDamage(mySpAttDmg,isMental);
		
		tempBullet.setScale(bulletScale);
		tempBullet.setTarget(target);
		
		tempPlayer.transform.Rotate(new Vector3(0,this.transform.eulerAngles.y+90,0));
		
		// Each offset is (r%100 - 50)/100, from -0.5 to 0.49 for a non-negative r; r=130 gives
		// -0.2. The vector is not normalized, so the 500-times push varies with its length.
		float tempX = (GlobalRes.m_rand.Next()%100 - 50)/100.0f;
		float tempZ = (GlobalRes.m_rand.Next()%100 - 50)/100.0f;
		
		Vector3 dirVec = new Vector3(tempX,0.0f, tempZ);
		
		tempBullet.setDirection(dirVec);
		
		Vector3 noYVec = 500.0f*dirVec;
		
		
		tempPlayer.rigidbody.AddForce(noYVec);
	}
	
}
