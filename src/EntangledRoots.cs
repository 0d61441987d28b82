using UnityEngine;

public class EntangledRoots : Skill
{
	public EntangledRoots (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "範囲";
		}else {
			myInfoDesc [0] = "Range";
		}
	}

	/// <summary>
	/// Every living enemy within mySkill[0] units of the player gets the skill stun, which keeps it
	/// from moving (EFFECT_STATUS.ST_NO_MOVE) for the status's duration.
	/// </summary>
	protected override void useSkillEvent ()
	{
		Vector3 pos = MainChar.getInstance ().transform.position;
		Collider[] hitColliders = Physics.OverlapSphere (pos, mySkill [0]);
		foreach (Collider c in hitColliders) {
			if (c.gameObject.tag.CompareTo ("Enemy") == 0) {
				Enemy enemy = c.gameObject.GetComponent<Enemy> ();
				if (enemy != null && !enemy.getIsDie ()) {
					enemy.addStatus (StatusRes.STATUS_SSTUN);
				}
			}
		}
	}
}
