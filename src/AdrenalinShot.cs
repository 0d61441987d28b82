using UnityEngine;

public class AdrenalinShot : Skill
{
	public AdrenalinShot (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "近接攻撃 +";
		}else {
			myInfoDesc [0] = "Melee ATK+";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Melee damage is multiplied by skillAdrenalinShot while the Adrenalin Shot status runs, so
	/// mySkill[0] percent is stored as a factor: 20 gives 1.2. The status itself carries the gun
	/// bonus and the duration.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().skillAdrenalinShot = 1f + mySkill [0] / 100f;
		MainChar.getInstance ().addStatus (StatusRes.STATUS_SADST);
	}
}
