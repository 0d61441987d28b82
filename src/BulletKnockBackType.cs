/// <summary>
/// What an enemy bullet does to the player it hits, as the StatusRes id it adds: the web slows
/// (STATUS_SLOW3).
/// </summary>
public enum BulletKnockBackType
{
	CC_ATTACK_WEB = 3
}
