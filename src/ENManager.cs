using UnityEngine;

public class ENManager : Skill
{
	public ENManager (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "EN回復 +";
		}else {
			myInfoDesc [0] = "EN regen+";
		}
		myDescByInfo [0] = "/s";
	}

	/// <summary>
	/// Passive only; the gun recovers SkillEN more energy each second (weapon.MyENUpdate), so
	/// mySkill[0] is stored as it is. Level 0 gives back 0.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().SkillEN = mySkill [0];
	}
}
