/*
 * Configures a SheidSpider variant with its own default id, radius, animation names, thinking
 * times and health bar offset, and with an empty posionAttack override.
 */
using UnityEngine;

/// <summary>
/// 老魔眼
/// </summary>

public class HardEye : SheidSpider
{
	protected override void initSetting(){	
		if(myEnemyID<=0) myEnemyID = 29;
		radius = 1.0f;
		melee_animteName ="attack01_e008";
		spAttack_animteName = "attack02-start_e008";
		spAttack_animteNameLoop = "attack02-loop_e008";
		spAttack_animteNameEnd = "attack02-end_e008";
		minThinkingTime = 0.8f;
		maxThinkingTime = 1.2f;	
		myHpBarOffset = new Vector3(0f,3.0f,0f);
	}
	
	// way of attack
	protected override void posionAttack(){
	}

}
