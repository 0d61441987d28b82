/*
 * Camper variant that only overrides initValue to supply its own ID (18 if unset), projectile and
 * effect names, clip names, health bar offset, think times and melee knockback. Bullet size
 * follows the object's X scale, and myHead is found as the child named Dummy002.
 */
using UnityEngine;

//狙擊手敵人

public class SuperCamper : Camper
{
	protected override void initValue()
	{
		if(myEnemyID <= 0)
		{
			myEnemyID = 18;
		}
		radius = 3.5f;
		bulletPath = "eff-e010b-a01-projectile";
		eff_up_Name = "eff-e010b-up";
		melee_animteName = "attack01_e010";
		range_animteName = "attack02_e010";
		// Running and idling both use the raised idle clip.
		run_animteName = "idle-up";
		idle_animteName = "idle-up";
		hit_animteName = "hit";
		spAttack_animteName = "attack02_e010";
		ko_animteName = "ko";
		getUp_animteName = "getup";
		up_AnimateName = "up_e010"; //上場動畫
		down_AnimateName = "down_e010";
		//近戰用模型名稱
		standby_AnimateName = "idle-down_e010";
		//敵人子彈大小
		bulletScale = this.transform.localScale.x;
		
		//血條高度
		myHpBarOffset = new Vector3(0.0f,2.5f,0.0f);
		
		minThinkingTime = 0.9f;
		// The wide 0.9 to 3.2 s range makes the pause between actions vary more than for most
		// other enemies here.
		maxThinkingTime = 3.2f;
		myMeleeKBP = 3.6f;
		myHead = transform.FindChild("Dummy002");
	}
}
