using UnityEngine;

public class NoRefund : Skill
{
	public NoRefund (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "衝突ダメージ -";
		}else {
			myInfoDesc [0] = "Crash DMG-";
		}
		myDescByInfo [0] = "%";
	}

	/// <summary>
	/// Passive only; MainChar multiplies the damage of an enemy knocked into the player by
	/// skillNoRefund, so mySkill[0] percent less is stored as a factor: 15 gives 0.85. Level 0 gives
	/// back the plain 1.
	/// </summary>
	protected override void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
		MainCharStat.getInstance ().skillNoRefund = 1f - mySkill [0] / 100f;
	}
}
