/*
 * A melee enemy with default ID 1, a small radius and slow 1.1 to 1.5 s thinking; it goes idle
 * while thinking.
 */
using UnityEngine;

public class Roller : Enemy {
    public Roller()
    {
    }

    public override void init(bool isFadeIn)
    {
		if(this.myEnemyID<=0)
			this.myEnemyID=1;
	
		radius = 0.5f;
		myHpBarOffset = new Vector3(0,2.75f,0);
		base.init(isFadeIn);

		minThinkingTime=1.1f;
		maxThinkingTime=1.5f;
				
		melee_animteName="attack01_e001";
    }
	
	protected override void thinkAction()
	{
		base.thinkAction();
		myAnim.CrossFade("idle");
	}
	
	protected override void attack1Action( GameObject targetObj){
		base.attack1Action(targetObj);
		
		// A new bite effect is created on every attack, matching the enemy's yaw and scale, and
		// parented to it so it follows.
		GameObject a = EffectManager.getInstance().createEffectAtPoint("eff-bite", this.transform.position, 1);
		a.transform.eulerAngles= new Vector3(0,this.transform.eulerAngles.y,0);
		a.transform.localScale = this.transform.localScale;
		a.transform.parent = transform;
		
	}
	

}
