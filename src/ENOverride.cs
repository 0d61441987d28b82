using UnityEngine;

public class ENOverride : Skill
{
	public ENOverride (): base ()
	{
	}

	/// <summary>
	/// Refills the gun's energy and clears its overheat at once. Only the cooldown and the point
	/// cost change with the level.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar.getInstance ().ENOverride ();
	}
}
