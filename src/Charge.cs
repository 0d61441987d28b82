using UnityEngine;

public class Charge : Skill
{
	public Charge (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "スタン率";
		}else {
			myInfoDesc [0] = "Stun";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Starts the skill01 dash; Skill1Effect stuns a hit enemy when its roll is above
	/// skillChargeStun, so a stun chance of mySkill[0] percent is stored as 1 - mySkill[0]/100.
	/// Example: 30 gives 0.7.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().skillChargeStun = 1f - mySkill [0] / 100f;
		MainChar.getInstance ().PlaySkillAction (1);
	}
}
