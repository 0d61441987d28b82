/*
 * Passive skill that raises strength by a percentage of base strength, and supplies Japanese or
 * English stat labels.
 */
using UnityEngine;

public class StrongArms : Skill
{
	public StrongArms (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "強さ +";
		}else {
			myInfoDesc [0] = "STR+";
		}
		myDescByInfo [0] = "%";
	}

	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		if (SkillLevel == 0) {
			return;
		}
		// Bonus is base STR times value 0 over 100, truncated: base 40 at 15 gives 6; written only
		// when it changes.
		if (MainCharStat.getInstance ().mySkillAddAttri [GlobalRes.B_ATT_STR] != (int)(MainCharStat.getInstance ()
		    .myBasicAttri [GlobalRes.B_ATT_STR] * mySkill [0] / 100)) {
			MainCharStat.getInstance ().mySkillAddAttri [GlobalRes.B_ATT_STR] = (int)(MainCharStat.getInstance ()
			.myBasicAttri [GlobalRes.B_ATT_STR] * mySkill [0] / 100);
		}
	}
}
