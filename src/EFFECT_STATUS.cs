/// <summary>
/// Status types (GlobalRes.STAT_*) that change how an enemy acts, for
/// StatusManager.isStatusActivate and Status_Info.myType.
/// </summary>
public enum EFFECT_STATUS
{
	ST_BLIND = GlobalRes.STAT_DAZE,
	ST_NO_MOVE = GlobalRes.STAT_STUN,
	ST_MAGIC_DEBUFF = GlobalRes.STAT_NEUT,
	ST_ACTIVE_STEALTH = GlobalRes.STAT_OPTICCAMO,
	ST_ACTIVE_TRANSPARENCY = GlobalRes.STAT_OPTICCAMO_ADDSTATUS
}
