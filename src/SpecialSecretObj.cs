/*
 * Disables the linked quest scene object once the player's secret flag for mySecretID is set.
 */
using UnityEngine;

public class SpecialSecretObj : MonoBehaviour 
{
	public QuestSceneObj myQuestSceneClass;
	public int mySecretID;
	
	public virtual void checkSecret()
	{
		if(MainCharStat.getInstance().getSecretFlag(mySecretID))
		{
			myQuestSceneClass.setThisEnable(false);
		}
	}
}
