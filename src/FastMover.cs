using UnityEngine;

public class FastMover : Skill
{
	public FastMover (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "移動速度 +";
			myInfoDesc [1] = "攻撃速度 +";
		}else {
			myInfoDesc [0] = "Move speed+";
			myInfoDesc [1] = "Attack speed+";
		}
		myDescByInfo [0] = "%";
		myDescByInfo [1] = "%";
	}

	/// <summary>
	/// Sets the bonuses as shares (mySkill[0] percent move speed for CharacterControl, mySkill[1]
	/// percent melee speed for MainChar) and adds the Fast Mover status of the skill's level, which
	/// they are read under.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().FastMoverMoveSpeed = mySkill [0] / 100f;
		MainChar.getInstance ().FastMoverMeleeSpeed = mySkill [1] / 100f;
		MainChar.getInstance ().addStatus (StatusRes.STATUS_SFAS1 + SkillLevel - 1);
	}
}
