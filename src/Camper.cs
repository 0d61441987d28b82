/*
 * Burrowing enemy that waits in a ready pose until setTarget calls moveUp, which plays the rise
 * animation, switches to the moving status and spawns a rise effect at its start position. Its
 * melee hit pushes the player back by myMeleeKBP, and while moving it shoves any player it
 * touches. The range attack fires one projectile from the myHead bone along the enemy's facing.
 * Going home plays the down animation and switches to fade-out, and spawnPointNotActiveEvent puts
 * it back into the ready pose. Subclasses override initValue for their values and moveFunction for
 * movement.
 */
using UnityEngine;

public class Camper : Enemy
{
	/// <summary>
	/// Knockback strength used by afterHit.
	/// </summary>
	protected float myMeleeKBP;
	
	
	protected string up_AnimateName = "up_e010";
	protected string down_AnimateName = "down_e010";
	protected string standby_AnimateName = "idle-down_e010";
	protected string eff_up_Name;
	protected string eff_a01_Name;
	protected string eff_a02_Name;
	
	public Transform myHead;
	
	/// <summary>
	/// Position captured in initValue; moveUp spawns its rise effect here.
	/// </summary>
	protected Vector3 startPosition;
	
	// Use this for initialization
	public override void init(bool isFadeIn)
	{
		initValue();
		// base.init always gets false whatever isFadeIn is, and idleDown runs after it, so the
		// ready status overrides whatever base.init set.
		base.init(false);
		idleDown();
	}
	
	
	/** 
	 *　初期化メソッド。具象クラスで初期化値を変更する場合のみオーバーライドし
	 * 　進めのメソッドでは呼び出しを行わない。
	 */
	protected virtual void initValue()
	{
		if(myEnemyID <= 0)
		{
			myEnemyID = 17;
		}
		
		radius = 1.4f;
		//bulletpathはそのモブキャラが使う弾の名前を入れてください
		//単数じゃない場合はこの変数 bulletPathに文字列で入れれば
		//対応します
		bulletPath		  = "eff-e010b-a01-projectile";
		melee_animteName  = "attack01_e010";
		range_animteName  = "attack02_e010";
		eff_up_Name = "eff-e010b-up";
		run_animteName    = "idle-up";
		idle_animteName   = "idle-up";
		hit_animteName    = "hit";
		spAttack_animteName = "attack02_e010";
		ko_animteName  	  = "ko";
		getUp_animteName  = "getup";
		
		bulletScale = 1.0f;
		myHpBarOffset = new Vector3(0,1.5f,0);
		
		minThinkingTime = 0.7f;
		maxThinkingTime = 2.5f;
		
		myMeleeKBP = 2.6f;
		
		// myHead is looked up by child name; shotBullet spawns projectiles at its position.
		myHead = this.transform.FindChild("Dummy002");
		
		startPosition = this.transform.position;
	}

	protected override void CollisionFunction(Collision collision)
	{
		if(Status == D.ESTATUS_MOVING &&
		   collision.gameObject.tag.CompareTo("Player") == 0)
		{
			
			 MainChar anotherChar = collision.gameObject.GetComponent<MainChar>();
			
			// Players whose Status is 11 or 12 are not shoved.
			if(anotherChar.Status != 11 && anotherChar.Status != 12)
			{
				
				Vector3 forceDir = collision.gameObject.transform.position - this.transform.position;
				// Y is cleared so the shove is horizontal.
				forceDir.y = 0;
				
				
				anotherChar.crushByOther(forceDir.normalized, 10f);
			}
		}
	}
	
	
	protected override bool afterHit()
	{
		MainChar playerChar = target.GetComponent<MainChar>();
		
		// Returns false without a push when the target has no MainChar.
		if(!playerChar)	return false;
		
		Vector3 forceDir = target.transform.position - this.transform.position;
		
		playerChar.crushByOther(forceDir.normalized, myMeleeKBP);
		
		return true;
	}
	
	/**
     * エフェクト爆発地点となる位置から弾を設定したとおりの位置から出す
     * 　デフォルトの実装
     * @isMental true なら魔法攻撃として扱うよ。falseなら物理攻撃だよ。
 	 * */
	public void shotBullet2()
	{
		// Calls the base projectile spawn with mental damage, bypassing this class's shotBullet
		// override.
		base.shotBullet(true);
	}
	
	/**
	 * 戦場から脱出してる途中に新しくエネミーが黙認された時に呼び出される処理
	 * */
	protected override void backhomeAI(float distance)
	{
		changeAIStatusImmediate(D.ESTATUS_HOMEING);
	}
	
	/**
	 * 	アニメーションを再生して脱出しリスポーンエリアの方向を向いている。
	 * */
	protected override void backHomeAction()
	{
		myAnim.CrossFade(down_AnimateName);
		// Going home switches straight to fade-out as soon as the down animation starts.
		Status = D.ESTATUS_FADEOUT;
	}
	
	/**
	 * ターゲットをリスポーンエリアの中央に変更する処理です。
	 * 	戦場より抜け出してわき中に他のモブが黙認された場合や移動途中にこの敵が戦場から
	 * 抜ける場合に使用されます。
	 * */
	public override void setTarget(GameObject obj)
	{
		base.setTarget(obj);
		// Every new target calls moveUp, but moveUp does nothing unless Status is ESTATUS_READY,
		// so only a call made from the ready pose makes the enemy rise.
		moveUp();
	}
	
	/**
	 * 準備モーションも何も無く一気に前に移動して攻撃する。
	 * */
	public virtual void moveUp()
	{
		if(Status != D.ESTATUS_READY){return;}
		
		myAnim.CrossFade(up_AnimateName);
		Status = D.ESTATUS_MOVING;
		
		GameObject tmp = EffectManager.getInstance().createEffectAtPoint(eff_up_Name,startPosition, 0.86f);
		tmp.transform.eulerAngles = new Vector3(0,this.transform.eulerAngles.y,0);
		tmp.transform.localScale = this.transform.localScale;
	}
	
	public virtual void idleDown()
	{
		Status = D.ESTATUS_READY;
		myAnim.CrossFade(standby_AnimateName);
	}
	
	/**
	 * 脱出してから戦場に建て直される時に呼ばれる処理
	 * */
	protected override void spawnPointNotActiveEvent()
	{
		idleDown();
	}

	
	//thinkActionは継承先でoverrideして、いろいろいじっているので毎回thinkActionが呼ばれる
    //度に、アニメーションが指定したものに戻されてしまう。そのため継承先でthinkActionを
    //オーバーライドしたら毎回CorssFade( setAnimationForWarp() )を実行するように変更した
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade(idle_animteName);
	}
	
	/**
	 * 遠距離攻撃を行った場合の処理
	 * */
	protected override void attack2Action(GameObject targetObj)
	{
		rangeAttack(targetObj);
	}
	
	protected virtual void rangeAttack(GameObject targetObj)
	{
		myAnim.CrossFade(range_animteName);
		attackTimer = myAnim[range_animteName].length;
		haveAction = true;

		// Projectile damage is set here and read by shotBullet when it fires.
		mySpAttDmg = (int)(myMentalDmg[0]*myStatusDmg);
	}
	
	/**
	 * idle状態で且つ設定された距離に主人公が侵入した場合に呼ばれる処理です。
	 * なお、reactionTimeで指定された時間を経過した後に呼び出されます。
	 * 他のmoveAIと同様処理を上書きする場合はオーバーライドして使用してください。
	 * */
	protected override void detectAction(float charDist)
	{
		base.detectAction(charDist);
	}
	

	/**
     * エフェクト爆発地点となる位置から弾を設定したとおりの位置から出す
     * 　デフォルトの実装
     * @isMental true なら魔法攻撃として扱うよ。falseなら物理攻撃だよ。
 	 * */
	protected override void shotBullet(bool isMental)
	{
		GameObject tempObj = GeneralResourceManager.getInstance().getEBulletObject(bulletPath);
		
		float tmpY = this.transform.eulerAngles.y;
		
		
		tmpY -= 90.0f;
		// The direction is the yaw turned back 90 degrees: at yaw 0, sin(-90)=-1 and cos(-90)=0
		// give (-1,0,0). The spawned object is separately rotated by yaw+90.
		float x = 1.0f * Mathf.Sin(tmpY * Mathf.Deg2Rad);	
		float z = 1.0f * Mathf.Cos(tmpY * Mathf.Deg2Rad);
		
		GameObject tempPlayer = (GameObject) Instantiate(tempObj,myHead.position, Quaternion.identity);
		EnemyBullet tempBullet = tempPlayer.GetComponent<EnemyBullet>();
		

		tempBullet.setDamage(mySpAttDmg,isMental);

		tempBullet.setScale(bulletScale);
		
		tempPlayer.transform.Rotate(new Vector3(0,this.transform.eulerAngles.y+90,0));
		
		Vector3 dirVec = new Vector3(x,0.0f, z);

		
		// The push is a fixed 50000 along that unit direction.
		Vector3 noYVec = 50000.0f*dirVec;
		
		
		tempPlayer.rigidbody.AddForce(noYVec);
	}
	
	/**
	 * 距離を詰める時も移動要求が入れられているのでそれを処理して距離を詰めます（？）
	 * 	移動処理は小数点で座標が持っていることが多いのです。
	 * なので追加でさらに処理して、対象の距離を指定した値に詰めてあげると、上下移動を停止したりする時
	 * の処理がこっちで対処してくれます。ってかんじです。
	 * */
	protected override void moveAction()
	{
		// Movement is left entirely to moveFunction, which is empty here, and the base moveAction
		// is not called.
		moveFunction();
	}
	
	protected virtual void moveFunction()
	{
	}
}
