using UnityEngine;

public class FastLearner : Skill
{
	public FastLearner (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "装備経験値 +";
		}else {
			myInfoDesc [0] = "Item EXP+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; Enemy multiplies the weapon experience of a kill by skillFastLearner (helm and
	/// armor get half of it), so mySkill[0] percent more is stored as a factor: 10 gives 1.1. Level
	/// 0 gives back the plain 1.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().skillFastLearner = 1f + mySkill [0] / 100f;
	}
}
