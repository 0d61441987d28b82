using UnityEngine;

public class AccurateAiming : Skill
{
	public AccurateAiming (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "敏捷 +";
		}else {
			myInfoDesc [0] = "AGI+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; sets the agility bonus to mySkill[0] percent of base agility, truncated. Example:
	/// base 37 at 10 gives 3. Level 0 gives back 0.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().mySkillAddAttri [GlobalRes.B_ATT_AGI] = (int)(MainCharStat.getInstance ()
			.myBasicAttri [GlobalRes.B_ATT_AGI] * mySkill [0] / 100);
	}
}
