/// <summary>
/// Enemy.Status values under the names the melee enemies use: chasing is the melee attack
/// state, ES_ATT1 the ranged and ES_ATT2 the special attack of AI_STATUS.
/// </summary>
public static class EnemyState
{
	public const int ES_CHASE = (int)AI_STATUS.ATTACK1;
	public const int ES_ATT1 = (int)AI_STATUS.ATTACK2;
	public const int ES_ATT2 = (int)AI_STATUS.SPECIAL_ATTACK;
	/// <summary>
	/// Held by another's special effect; hits are ignored. Nothing in the enemy AI enters it.
	/// </summary>
	public const int ES_SPECIAL = 16;
}
