/// <summary>
/// Values shared by the player and the enemies. STATUS_BLOW, STATUS_AWAKING and STATUS_DYING are
/// Status states (knocked down 11, getting up 12, dying 4); STATUS_HIT and STATUS_POISON are
/// StatusRes ids passed to addStatus (STATUS_STUN and STATUS_POIS1).
/// </summary>
public static class Actor
{
	public const int STATUS_BLOW = (int)AI_STATUS.KO;
	public const int STATUS_AWAKING = (int)AI_STATUS.GETUP;
	public const int STATUS_DYING = (int)AI_STATUS.DIE;
	public const int STATUS_HIT = 5;
	public const int STATUS_POISON = 6;
}
