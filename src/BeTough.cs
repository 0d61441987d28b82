using UnityEngine;

public class BeTough : Skill
{
	public BeTough (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "耐久 +";
		}else {
			myInfoDesc [0] = "END+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; sets the endurance bonus to mySkill[0] percent of base endurance, truncated. Example:
	/// base 37 at 10 gives 3. Level 0 gives back 0.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().mySkillAddAttri [GlobalRes.B_ATT_END] = (int)(MainCharStat.getInstance ()
			.myBasicAttri [GlobalRes.B_ATT_END] * mySkill [0] / 100);
	}
}
