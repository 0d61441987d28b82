/*
 * Carries one scripted step of a quest event and performs it. runAction maps myActionID to a
 * handler, and each handler reads the id, name or path fields set on this instance and calls the
 * quest, event, spawn point, sound or game singletons. isFastEnd marks a step that is being passed
 * through quickly: it suppresses the script, sound effect and music steps, hides event notices,
 * and is handed on to condition setup. Scene objects are found by tag plus a name exactly equal to
 * myObjectPath, so every object with that name is affected.
 */
using UnityEngine;

public class EventAction
{
    public int myActionID;
	public int myQuestID;
	public int mySpawnPointID;
	public int myTriggerID;
	public int myEventID;
	public int myConditonID;
	public QuestEvent myEvent;
	public string myObjectPath;
	public int myScriptID;
    public int myTutorCount;
    public string mySoundName;

    int counter = 0;

    public EventAction()
    {

    }
    
    /// <summary>
    /// Runs the step chosen by myActionID; id 3 and any id outside 0 to 24 do nothing. The fast
    /// flag is forwarded unchanged to condition setup but inverted into the show-notice argument
    /// for events, so a fast pass still activates the event, only without its notice.
    /// </summary>
    public void runAction(bool isFastEnd)
    {      
        counter++;
		switch(myActionID) 
		{
			case 0:
				enableQuestById(myQuestID);				
				break;
				
			case 1:				
				enableConditon(myConditonID, isFastEnd);				
				break;
				
			case 2:
				enableEvent(myEventID, !isFastEnd);
				break;
				
			case 3:
				
				break;
				
			case 4:
				endQuest(myQuestID);
				break;
				
			case 5:
				resetQuest(myQuestID);
				break;
				
			case 6:
				failQuest(myQuestID);
				break;
				
			case 7:
				if(!isFastEnd)
				    showScript(myScriptID);
				break;
				
			case 8:
				GameOver();
				break;
				
			case 9:
				GameClear();
				break;

            case 10:
			    deleteObject();
			    break;

            case 11:
                setShowQuest();
                break;

            case 12:
                EnableObject(true);
                break;

            case 13:
                EnableObject(false);
                break;

            case 14:
                 ActiveSpawnPoint(true);
                 break;

            case 15:
                ActiveSpawnPoint(false);
                break;

            case 16:
                setTutCount(myTutorCount);
                break;

            case 17:
                OpenDoorObject(true);
                break;

            case 18:
                OpenDoorObject(false);
                break;

            case 19:
                playSoundEffect(isFastEnd);
                break;

            case 20:
                changeBGM(isFastEnd);
                break;

            case 21:
                AllStageFinished();
                break;

            case 22:
                StartShakeCam();
                break;

            case 23:
                StopShakeCam();
                break;

            case 24:
                GiftizMissionComplete();
                break;
		}
    }

    void AllStageFinished()
    {
        Game.getInstance().playEndA();
    }

    void OpenDoorObject(bool flag)
    {
        // Doors are searched under the ActiveProps tag, not questObj. The receiving object decides
        // what opening means, and DontRequireReceiver lets a match without a handler pass
        // silently.
        GameObject[] list = GameObject.FindGameObjectsWithTag("ActiveProps");
        foreach (GameObject obj in list)
        {
            if (obj.name.CompareTo(myObjectPath) == 0)
            {
                string str = string.Empty;
                if (flag)
                {
                    Debug.Log("DoorOpen!! " + myObjectPath);
                    obj.SendMessage("OpenDoorEvent", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Debug.Log("DoorCLose!! " + myObjectPath);
                    obj.SendMessage("CloseDoorEvent", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
	
	void enableQuestById(int questID)
	{
		QuestManager.getInstance().activateQuestByID(questID);
			
	}
	
	void enableConditon(int conditionID, bool isFastPass)
	{
        // conditionID is used as a position in the owning event's condition list rather than
        // searched for, so myEvent must be set and the index must be in range.
        EventCondition cond = (EventCondition)myEvent.myConditionList[conditionID];
		cond.setup(isFastPass);
    }
	
	void enableEvent(int eventID, bool isShowNotice)
	{
		EventManager.getInstance().activateEventByID(eventID, isShowNotice);
	}
	
	/// <summary>
	/// End, reset and fail all look the quest up by myQuestID and call it directly, so the id must
	/// resolve to an existing quest.
	/// </summary>
	void endQuest(int questID)
	{
		Quest quest = QuestManager.getInstance().getQuestByID(questID);
		
		quest.endQuest();
	}
	
	void resetQuest(int questID)
	{
		Quest quest = QuestManager.getInstance().getQuestByID(questID);
		quest.reset(true);
	}
	
	void failQuest(int questID)
	{
		Quest quest = QuestManager.getInstance().getQuestByID(questID);
		quest.failQuest();
	}
	
	void showScript(int scriptEventID)
	{
		// The script UI is taken from the first entry of camUI, which must carry a UIMainGame
		// component.
		UIMainGame ui = (UIMainGame)Game.getInstance().camUI[0].GetComponent<UIMainGame>();
		ui.startScript(scriptEventID);
	}

   void GameOver()
   {
		Game.getInstance().GameOver();
   }
   void GameClear()
   {
		Game.getInstance().GameClear();
   }
    
    void deleteObject()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("questObj");
        foreach(GameObject obj in list)
        {
            if(obj.name.CompareTo(myObjectPath) == 0)
            {
                GameObject.Destroy(obj);
            }
        }
    }

    void setShowQuest()
    {
        QuestManager.getInstance().showQuestByID(myQuestID);
    }

    void EnableObject(bool flag)
    {
        // Only renderers and colliders are switched and the object itself stays active. Because
        // the tag search returns active objects only, a later step can still find the object and
        // show it again.
        GameObject[] list = GameObject.FindGameObjectsWithTag("questObj");
        foreach (GameObject obj in list)
        {
            if (obj.name.CompareTo(myObjectPath) == 0)
            { 
                Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
                foreach (Renderer render in renders)
                {
                    render.enabled = flag;
                }

                Collider[] colliders = obj.GetComponentsInChildren<Collider>();
                foreach (Collider collider in colliders)
                {
                    collider.enabled = flag;
                }
            }
        }
    }

    void ActiveSpawnPoint(bool flag)
    {
        // Sets both the quest flag and the plain activation flag, unlike the props spawn point
        // action, which changes only the quest flag.
        SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnPointID);
        sp.myQuestActivate = flag;
        sp.isActivate = flag;
    }

    void setTutCount(int count)
    {
        MainCharStat.getInstance().setTutorial(count);
    }


    /// <summary>
    /// Sound and music steps are skipped entirely in a fast pass. The effect is played at the main
    /// character's position, so MainChar must exist.
    /// </summary>
    void playSoundEffect(bool isfastpass)
    {
        if (isfastpass)
            return;

        SoundManager.getInstance().PlaySoundEffect(mySoundName, MainChar.getInstance().gameObject.transform.position);
    }

    void changeBGM(bool isfastpass)
    {
        if (isfastpass)
            return;

        BGMManager.getInstance().changeBGM(mySoundName);
        BGMManager.getInstance().playBGM();
    }

    void StartShakeCam()
    {
        Game.getInstance().setEnableShakeCam(true);
    }

    void StopShakeCam()
    {
        Game.getInstance().setEnableShakeCam(false);
    }


    void GiftizMissionComplete()
    {
        Debug.Log("Giftiz Mission Complete");
        GiftizBinding.missionComplete();
    }
}
