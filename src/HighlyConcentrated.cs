using UnityEngine;

public class HighlyConcentrated : Skill
{
	public HighlyConcentrated (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "精神 +";
		}else {
			myInfoDesc [0] = "WIL+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; sets the willpower bonus to mySkill[0] percent of base willpower, truncated. Example:
	/// base 37 at 10 gives 3. Level 0 gives back 0.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().mySkillAddAttri [GlobalRes.B_ATT_WIL] = (int)(MainCharStat.getInstance ()
			.myBasicAttri [GlobalRes.B_ATT_WIL] * mySkill [0] / 100);
	}
}
