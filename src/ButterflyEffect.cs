using UnityEngine;

public class ButterflyEffect : Skill
{
	public ButterflyEffect (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "連鎖ダメージ +";
		}else {
			myInfoDesc [0] = "Knock-on DMG+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; Enemy multiplies the damage a knocked-away enemy deals to the one it hits by
	/// skillButterflyEffect, so mySkill[0] percent more is stored as a factor: 10 gives 1.1. Level 0
	/// gives back the plain 1.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().skillButterflyEffect = 1f + mySkill [0] / 100f;
	}
}
