/// <summary>
/// Enemy.Status values used by the ranged and burrowing enemies (Agent, Camper and kin). The
/// attack and homing states are those of AI_STATUS; READY (underground), FADEOUT (going down to
/// leave) and MOVING (popping up) are Camper's own, the 13, 14 and 15 GlowingDeath compares.
/// </summary>
public static class D
{
	public const int ESTATUS_MELEE_ATTACK = (int)AI_STATUS.ATTACK1;
	public const int ESTATUS_MIDLE_ATTACK = (int)AI_STATUS.ATTACK2;
	public const int ESTATUS_SP_ATTACK = (int)AI_STATUS.SPECIAL_ATTACK;
	public const int ESTATUS_HOMEING = (int)AI_STATUS.BACK_HOME;
	public const int ESTATUS_READY = 13;
	public const int ESTATUS_FADEOUT = 14;
	public const int ESTATUS_MOVING = 15;
}
