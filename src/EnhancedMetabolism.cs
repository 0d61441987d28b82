using UnityEngine;

public class EnhancedMetabolism : Skill
{
	public EnhancedMetabolism (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "HP回復";
		}else {
			myInfoDesc [0] = "HP regen";
		}
		myDescByInfo [0] = "%/s";
	}

	/// <summary>
	/// Passive only; MainChar heals myMaxHP * skillEnhancedMetabolism / 10 HP a second, so a regen
	/// of mySkill[0] percent of max HP a second is stored as mySkill[0] / 10: 0.2 gives 0.02, and a
	/// max HP of 500 then heals 1 HP a second. Level 0 gives back 0 (no regen).
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().skillEnhancedMetabolism = mySkill [0] / 10f;
	}
}
