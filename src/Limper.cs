/*
 * A melee enemy with default ID 4, a high HP bar, slow 0.8 to 1.2 s thinking and a 10 s
 * target-loss time.
 */
using UnityEngine;

public class Limper : Enemy {

	public Limper()	{	}
		
	public override void init (bool isFadeIn)
	{
		radius = 0.9f;
	
		if(this.myEnemyID<=0)
			this.myEnemyID=4;
	
		myHpBarOffset = new Vector3(0,3.5f,0);
		base.init (isFadeIn);
		
		minThinkingTime=0.8f;
		maxThinkingTime=1.2f;
		
		targetLoseTime = 10.0f;
		
		melee_animteName="attack01_e002";
	}
	
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}

}
