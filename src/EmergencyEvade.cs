using UnityEngine;

public class EmergencyEvade : Skill
{
	public EmergencyEvade (): base ()
	{
	}

	/// <summary>
	/// Starts the skill04 side leap; MainChar ignores hits and debuffs until it ends. Only the
	/// cooldown and the point cost change with the level.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().PlaySkillAction (4);
	}
}
