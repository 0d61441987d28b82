/// <summary>
/// States of Enemy.Status and nextStatus (cast to int). The numbers are the ones enemy subclasses
/// and attacks compare as literals: 2 melee, 3 hit, 4 dead, 9 ranged, 10 special, 11 knocked
/// down, 12 getting up.
/// </summary>
public enum AI_STATUS
{
	IDLE = 0,
	WALK = 1,
	ATTACK1 = 2,
	HURT = 3,
	DIE = 4,
	THINKING = 5,
	BACK_HOME = 6,
	FADE_IN = 7,
	ATTACK2 = 9,
	SPECIAL_ATTACK = 10,
	KO = 11,
	GETUP = 12
}
