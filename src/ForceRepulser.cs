using UnityEngine;

public class ForceRepulser : Skill
{
	public ForceRepulser (): base ()
	{
	}


	protected override void SetSkillInfoDesc ()
	{
		if (Game.getInstance ().myLanguage == "ja") {
			myInfoDesc [0] = "範囲";
			myInfoDesc [1] = "衝撃力";
		}else {
			myInfoDesc [0] = "Range";
			myInfoDesc [1] = "Force";
		}
	}

	/// <summary>
	/// Starts the skill03 wave and throws back every enemy within mySkill[0] units, pushed flat
	/// away from the player as a melee hit of knockback power mySkill[1] would push it.
	/// </summary>
	protected override void useSkillEvent ()
	{
		MainChar mainChar = MainChar.getInstance ();
		mainChar.SkillForceRepulser = mySkill [1];
		mainChar.PlaySkillAction (3);

		Vector3 pos = mainChar.transform.position;
		Collider[] hitColliders = Physics.OverlapSphere (pos, mySkill [0]);
		foreach (Collider c in hitColliders) {
			if (c.gameObject.tag.CompareTo ("Enemy") == 0) {
				Enemy enemy = c.gameObject.GetComponent<Enemy> ();
				if (enemy == null || enemy.getIsDie ()) {
					continue;
				}
				if (enemy.Status == Actor.STATUS_BLOW || enemy.Status == Actor.STATUS_AWAKING) {
					continue;
				}
				Vector3 dir = c.gameObject.transform.position - pos;
				dir.y = 0;
				enemy.setKnockBack ();
				enemy.addForceToMe (dir.normalized * 4000f * mainChar.SkillForceRepulser * c.gameObject.GetComponent<Rigidbody> ().mass / 70f);
			}
		}
	}
}
