using UnityEngine;

public class KillersSpirit : Skill
{
	public KillersSpirit (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "撃破時PP +";
		}else {
			myInfoDesc [0] = "PP on kill+";
		}
	}

	/// <summary>
	/// Passive only; MainChar.restoreMyPP gives back restorePP points on each kill, 1 without the
	/// skill, so mySkill[0] is added to that 1: 2 gives 3. Level 0 gives back the plain 1.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().restorePP = 1f + mySkill [0];
	}
}
