/// <summary>
/// Status effects on an enemy. All but INVINCIBLE index Enemy.myStatusValue, which is kept by
/// status type - 1 (GlobalRes.STAT_*); INVINCIBLE is the type itself, for
/// StatusManager.isStatusActivate.
/// </summary>
public enum TARGET_STATUS
{
	TIDAL = GlobalRes.STAT_SLOW - 1,
	POISON = GlobalRes.STAT_POIS - 1,
	FLAME = GlobalRes.STAT_BURN - 1,
	CHEETAH = GlobalRes.STAT_HAST - 1,
	HART = GlobalRes.STAT_HULK - 1,
	INVINCIBLE = GlobalRes.STAT_INUV
}
