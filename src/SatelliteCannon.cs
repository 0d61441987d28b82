using UnityEngine;

public class SatelliteCannon : Skill
{
	public SatelliteCannon (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [3] = "ダメージ";
		}else {
			myInfoDesc [3] = "Damage";
		}
	}

	/// <summary>
	/// Shows the targeting notice and starts the skill05 action, which lets the player place the
	/// strike by touch (CharacterControl). The strike deals mySkill[3] times the gun's level + 1.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().canDrawSatelliteCannon_notice = true;
		MainChar.getInstance ().PlaySkillAction (5);
	}
}
