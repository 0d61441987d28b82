using UnityEngine;

public class OpticCamo : Skill
{
	public OpticCamo (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "攻撃力 +";
			myInfoDesc [1] = "被ダメージ -";
		}else {
			myInfoDesc [0] = "ATK+";
			myInfoDesc [1] = "Damage taken-";
		}
		myDescByInfo [0] = "%";
		myDescByInfo [1] = "%";
	}

	/// <summary>
	/// Adds the Optic Camo status of the skill's level (the hiding status; enemies lose their
	/// target) and turns the player see-through. MainChar reads SkillOCaddAtk as a percent and
	/// multiplies damage taken by 1 + SkillOCaddDef, so mySkill[1] percent less is stored as a
	/// negative share: 10 gives -0.1. processOpticCamo turns the player back when the status ends.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar mainChar = MainChar.getInstance ();
		mainChar.myOpticCamoLV = SkillLevel;
		mainChar.SkillOCaddAtk = mySkill [0];
		mainChar.SkillOCaddDef = -mySkill [1] / 100f;
		mainChar.addStatus (StatusRes.STATUS_SOPC1 + SkillLevel - 1);
		if (!mainChar.useOpticCamo) {
			mainChar.useOpticCamo = true;
			mainChar.gameObject.SendMessage ("OpticCamoSkill", false);
		}
	}
}
