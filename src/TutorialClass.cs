/// <summary>
/// Tutorial steps as UITutorial.checkTutorialFlag numbers them: 14 waits for the skill tab, 34
/// for the quest tab of the main menu.
/// </summary>
public static class TutorialClass
{
	public const int FLAG_0014 = 14;
	public const int FLAG_0034 = 34;
}
