using UnityEngine;

public class ComboManiac : Skill
{
	public ComboManiac (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "必要コンボ";
			myInfoDesc [1] = "近接攻撃 +";
			myInfoDesc [2] = "連鎖ダメージ +";
		}else {
			myInfoDesc [0] = "Combo needed";
			myInfoDesc [1] = "Melee ATK+";
			myInfoDesc [2] = "Knock-on DMG+";
		}
		myDescByInfo [1] = "%";
		myDescByInfo [2] = "%";
	}

	/// <summary>
	/// Passive only. Game raises MainChar.skillCMLV to the skill level once the combo reaches
	/// skillComboManiactimer[level - 1]; MainChar and Enemy then add skillComboManiacAtt[level] and
	/// skillComboManiacRebounce[level] to their damage factors. So the level's row is stored as a
	/// combo count and two shares: 30, 10, 10 give 30, 0.1, 0.1. Level 0 turns the skill off.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().skillComboManiacLV = SkillLevel;
		if (SkillLevel == 0) {
			return;
		}
		MainCharStat.getInstance ().skillComboManiactimer [SkillLevel - 1] = (int)mySkill [0];
		MainCharStat.getInstance ().skillComboManiacAtt [SkillLevel] = mySkill [1] / 100f;
		MainCharStat.getInstance ().skillComboManiacRebounce [SkillLevel] = mySkill [2] / 100f;
	}
}
