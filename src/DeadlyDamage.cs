using UnityEngine;

public class DeadlyDamage : Skill
{
	public DeadlyDamage (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "銃クリティカル +";
		}else {
			myInfoDesc [0] = "Gun critical DMG+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; a critical shot deals 1 + getBonusCriticalDamage + SkillDeadlyDamage times the
	/// damage, so mySkill[0] percent is stored as a share: 10 gives 0.1. Level 0 gives back 0.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().SkillDeadlyDamage = mySkill [0] / 100f;
	}
}
