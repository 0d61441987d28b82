/*
 * Tracks quests. It holds Quest objects looked up by ID minus one, chooses a current quest for a
 * waypoint marker to point at, and counts progress on kill and item requests. init must run first:
 * it starts the event manager, spawns the waypoint prefab, loads event and quest resources, then
 * restores saved progress from MainCharStat before choosing the current quest. Enemy deaths and
 * inventory changes feed updateReqListWhenEnemyDie and updateRequestWhenItemAdd, which raise
 * request counters, show notices and set checkKillAll. A current quest ID of -1 means there is no
 * quest.
 */
using UnityEngine;
using System.Collections;

public class QuestManager
{
    /// <summary>
    /// One quest objective, counted by type: myTypeID 0 is any kill, 1 kills at mySpawnPointID, 2
    /// kills of myEnemyID, 3 both, and 4 the held quantity of itemID. myCurrentKill is the progress
    /// toward myNumOfKill.
    /// </summary>
    public class QuestRequest
    {
        public int myQuestID;
        public int myTypeID;
        public int mySpawnPointID;
        public int myEnemyID;
        public int myNumOfKill;
        public int myCurrentKill;
        public string itemID;
        public bool isFinish;

        public QuestRequest()
        {

        }

        public void init()
        {
            myCurrentKill = 0;
            isFinish = false;
        }
    }
    private static QuestManager _instance;
    public Quest myCurrentQuest;
    public WayPoint myPointer;
    public ArrayList myQuestArray = new ArrayList();
    public ArrayList myFinishedQuest = new ArrayList();
    /// <summary>
    /// Set to true only by requests that reach their target; it is not cleared anywhere in this
    /// class.
    /// </summary>
    public bool checkKillAll;
    public bool isInited;

	private EventManager myEventManager = new EventManager();
	private QuestRes qRes = new QuestRes();
	private EventRes eRes = new EventRes();
    public  ArrayList myQuestRequestList = new ArrayList();
    public QuestManager()
    {
        _instance = this;
    }

    public static QuestManager getInstance()
    {
        return _instance;
    }

    public void init()
    {
        _instance = this;
		myEventManager.init();

        myCurrentQuest = new Quest();
        myCurrentQuest.myQuestID = -1;

        GameObject prefabObj = (GameObject)Resources.Load("GameObject/Scene Object/props-waypoint01");
        GameObject gmObj = (GameObject)Object.Instantiate(prefabObj, Vector3.zero, Quaternion.identity);
        myPointer = gmObj.GetComponent<WayPoint>();
        // The marker starts hidden and is placed once the current quest's pointer is known.
        myPointer.setActive(false, Vector3.zero, true);




		eRes.init();
		eRes.loadXML();


		qRes.init();
		qRes.loadXML();

        bool loadOkFlag = false;

        // Quest IDs run from 1 to myQuestStartPoint inclusive. For each active quest, a finished
        // flag restores it as finished, a nonzero saved event resumes at that event, and otherwise
        // it starts at event 1. Only the first two cases set loadOkFlag, so a save holding only
        // freshly started quests counts as no progress.
        for (int ii = 1; ii <= MainCharStat.getInstance().myQuestStartPoint; ii++)
        {
            if (!MainCharStat.getInstance().myQuestActive[ii])
                continue;
            if (MainCharStat.getInstance().myQuestFinish[ii])
            {
                SetQuestFinish(ii);
                loadOkFlag = true;
            }
            else if (MainCharStat.getInstance().myEventStartPoint[ii] != 0)
            {
                setQuestProcess(ii, MainCharStat.getInstance().myEventStartPoint[ii]);
                loadOkFlag = true;
            }
            else
                setQuestProcess(ii, 1);

        }

        // myCurrentQuest may have changed in the loop when a restored quest matched the saved
        // current ID.
        Vector3 p= myCurrentQuest.getPointer();
        myPointer.setActive(true, p, myCurrentQuest.myIsmainQuest);

        
      

        // With no restored progress the first listed quest is activated and made current;
        // otherwise the saved current quest ID is restored.
        if (!loadOkFlag)
        {
            if (myQuestArray.Count > 0)
            {
                Quest q = (Quest)myQuestArray[0];
                q.activate(true);
                setActiveQuestByID(q.myQuestID);

            }
           

        }
        else
        {
            setActiveQuestByID(MainCharStat.getInstance().myLoadedCurrentQuestID);
        }

        updateQuests(false);

        isInited = true;
    }

    public void setQuestProcess(int QuestID, int EventID)
    {
        Game.getInstance().needShowNoticeFlag = false;

        // This only takes effect when no live current quest is set, because setActiveQuestByID
        // keeps an unfinished current quest.
        if (QuestID == MainCharStat.getInstance().getCurrentQuestID())
            setActiveQuestByID(QuestID);

        Quest q = getQuestByID(QuestID);
        q.activate(false);
        if (q.setToEvent(EventID))
        {
            Game.getInstance().needShowNoticeFlag = true;
        }
        q.updateEventProcess();
    }

    public void SetQuestFinish(int QuestID)
    {
        questFinishByID(QuestID);
        Quest q = getQuestByID(QuestID);
    }

    /// <summary>
    /// Rebuilds both resource objects and reactivates the first quest; an empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void newMap()
    {
        eRes = new EventRes();
        eRes.init();
        eRes.loadXML();

        qRes = new QuestRes();
        qRes.init();
        qRes.loadXML();


        Quest frq = (Quest)myQuestArray[0];
        frq.activate(true);
        updateQuests(false);

    }

	public void saveQuestProcess(int slot)
    {

	}

    /// <summary>
    /// IDs of 0 or less become a placeholder with ID -1. A quest with myIsShow false is ignored and
    /// the current quest stays as it was, and the saved current ID is written only when the switch
    /// happens.
    /// </summary>
    public void setCurrentQuest(int questID)
    {
        int newQuestID = questID;
        Quest newQuest;

        if (newQuestID > 0)
            newQuest = getInstance().getQuestByID(newQuestID);
        else
        {
            newQuest = new Quest();
            newQuest.myQuestID = -1;
        }

        if (newQuest.myIsShow)
        {
            myPointer.setTarget(null);
            myCurrentQuest = newQuest;

            MainCharStat.getInstance().setCurrentQuestID(newQuestID);
        }

    }

    /// <summary>
    /// Forces the first unfinished, shown quest in list order to be current; if none qualifies, the
    /// -1 placeholder remains.
    /// </summary>
    public void resetActiveQuest()
    {
        myCurrentQuest = new Quest();
        myCurrentQuest.myQuestID = -1;
        foreach (Quest q in myQuestArray)
        {
            if (!q.isFinished && q.myIsShow)
            {
                forceActiveQuest(q.myQuestID);
                break;
            }
        }
    }

	public void loadQuestProcess()
    {

	}
	/// <summary>
	/// IDs are 1-based: ID 3 reads myQuestArray[2]. An out-of-range ID, or a slot whose quest has a
	/// different ID, gives a new placeholder with ID -1 instead of null, so callers test myQuestID
	/// != -1.
	/// </summary>
	public Quest getQuestByID(int questID)
    {
		if(questID >= 1 && questID <= myQuestArray.Count)
        {
			Quest q = (Quest)myQuestArray[questID-1];

			if(q.myQuestID == questID) {
				return q;
			}
			else {
				return new Quest() {myQuestID = -1};
				
			}
		}
		return new Quest() {myQuestID = -1};
	}




	/// <summary>
	/// Unknown IDs skip the finishing steps, but the pointer is still hidden if the ID equals the
	/// current quest's. Finishing the same quest twice adds it to myFinishedQuest twice.
	/// </summary>
	public void questFinishByID(int questID)
    {
		Quest q = getQuestByID(questID);

        if(q.myQuestID != -1)
        {
			q.isActivate = true;
            q.forceFinish();
            q.isFinished = true;
            myFinishedQuest.Add(q);

        }

        if (myCurrentQuest.myQuestID == questID) {
            myPointer.inActive();
        }
	}

    /// <summary>
    /// Switches only when no live current quest exists (finished or -1); an ID of -1 just hides the
    /// pointer.
    /// </summary>
    public void setActiveQuestByID(int questID) {

        if (questID == -1)
        {
            myPointer.inActive();
            return;
        }

        if (myCurrentQuest.isFinished || myCurrentQuest.myQuestID == -1)
        {
            setCurrentQuest(questID);
            myPointer.setActive(true, myCurrentQuest.getPointer(), myCurrentQuest.myIsmainQuest);
        }
       
    }

    /// <summary>
    /// Refreshes active unfinished quests first, then calls process on every quest, finished or
    /// not.
    /// </summary>
    public void process() {
        
        updateQuests(false);

        int count = myQuestArray.Count;
        for (int ii = 0; ii < count; ii++) {
            Quest q = (Quest)myQuestArray[ii];
            q.process();

        }

    }

    /// <summary>
    /// Switches even while the current quest is unfinished; if setCurrentQuest refuses a hidden
    /// quest, the pointer reappears on the old current quest.
    /// </summary>
    public void forceActiveQuest(int questID) {
        if (questID == -1)
        {
            myPointer.inActive();
            return;
        }
        myPointer.inActive();
        setCurrentQuest(questID);
        myPointer.setActive(true, myCurrentQuest.getPointer(), myCurrentQuest.myIsmainQuest);
    }

    public void resetPointer(int QuestID) {
        if (myCurrentQuest.myQuestID == QuestID) {
            myPointer.setActive(true, myCurrentQuest.getPointer(), myCurrentQuest.myIsmainQuest);
        }
    }

    public void showQuestByID(int questID) {

        if (questID == -1) {
            return;
        }

        Quest q = getQuestByID(questID);
        q.myIsShow = true;
    }


    public void activateQuestByID(int questID) {

        Quest q = getQuestByID(questID);
        if (q.myQuestID != -1) {
            q.activate(true);
        }

        if (myCurrentQuest.isFinished || myCurrentQuest.myQuestID == -1)
        {
            setCurrentQuest(questID);
            myPointer.setActive(true, myCurrentQuest.getPointer(), myCurrentQuest.myIsmainQuest);

        }

    }

    public void updateQuests(bool isFastEnd) {

        if (isFastEnd) {
            return;
        }

        for (int ii = 0; ii < myQuestArray.Count; ii++) {
            Quest q = (Quest)myQuestArray[ii];
            if (!q.isFinished && q.isActivate) {
                q.updateEventProcess();

            }
        }

    }

    /// <summary>
    /// There is no range check here, unlike getQuestByID: an ID outside 1..Count throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void updateQuestByID(int QuestID) {
        // The 1-based id is offset by -1 to index the list, matching the lookup of getQuestByID.
        Quest q = (Quest)myQuestArray[QuestID - 1];
        if (!q.isFinished && q.isActivate) {
            q.updateEventProcess();

        }
    }

    public void addRequest(QuestRequest request)
    {
        myQuestRequestList.Add(request);
    }

    /// <summary>
    /// Searches from the end and removes only the last reference-equal entry, so a request added
    /// twice keeps one copy.
    /// </summary>
    public void removeRequest(QuestRequest request)
    {
        int index = -1;
        for (int ii = myQuestRequestList.Count - 1; ii >= 0; ii--)
        {
            if (request == (QuestRequest)myQuestRequestList[ii])
            {
                myQuestRequestList.RemoveAt(ii);
                break;
            }
        }
    }

    /// <summary>
    /// Skips item requests (type 4) and finished ones. Only type 3 compares progress with its
    /// target and sets checkKillAll, and it does not do so when tutorialCount is 2. Notices show
    /// progress as "3 / 5" only for shown quests.
    /// </summary>
    public void updateReqListWhenEnemyDie(Enemy enemyClass)
    {
        for (int ii = 0; ii < myQuestRequestList.Count; ii++) {
            QuestRequest request = (QuestRequest)myQuestRequestList[ii];
            if (request.myTypeID == 4)
                continue;
            if (request.isFinish)
                continue;
            Quest q = getQuestByID(request.myQuestID);
            // The name comes from the request's myEnemyID, not from the enemy that died, so type 0
            // and 1 notices name the requested enemy.
            EnemyRes.Enemy_INFO enmName = EnemyRes.getInstance().getEnemyInfo(request.myEnemyID);
            string enmString = enmName.myName + "";

            if (request.myTypeID == 0) {
                request.myCurrentKill++;

                if (q.myIsShow) {
                    Game.getInstance().setNoticeMessage(request.myCurrentKill +" / "+ request.myNumOfKill, enmString + " killed",true);
                    
                }
            }
            else if (request.myTypeID == 1) {
                if (enemyClass.SpwanID == request.mySpawnPointID) {
                    request.myCurrentKill++;

                    if (q.myIsShow) {
                        Game.getInstance().setNoticeMessage(request.myCurrentKill + " / " + request.myNumOfKill, enmString + " killed", true);

                    }

                }


            }
            else if (request.myTypeID == 2) {
                if (enemyClass.myEnemyID == request.myEnemyID) {
                    request.myCurrentKill++;

                    if (q.myIsShow) {
                        Game.getInstance().setNoticeMessage(request.myCurrentKill + " / " + request.myNumOfKill, enmString + " killed", true);

                    }

                }

            }
            else if (request.myTypeID == 3) {
                if (enemyClass.SpwanID == request.mySpawnPointID && enemyClass.myEnemyID == request.myEnemyID) {
                    request.myCurrentKill++;

                    if (q.myIsShow) {
                        Game.getInstance().setNoticeMessage(request.myCurrentKill + " / " + request.myNumOfKill, enmString + " killed", true);

                    }

                }
                if (request.myCurrentKill >= request.myNumOfKill)
                {
                    if (MainChar.getInstance().myCharStat.tutorialCount != 2)
                        checkKillAll = true;
                        
                }


            }
            else
                continue;





        }

        updateQuests(false);

    }

    /// <summary>
    /// Item progress is read straight from the inventory quantity, so losing items lowers it;
    /// holding 2 of a target of 5 shows "2 / 5". Reaching the target sets checkKillAll.
    /// </summary>
    public void updateRequestWhenItemAdd(bool showNotice)
    {
        foreach(QuestRequest request in myQuestRequestList)
        {
            if(request.isFinish)
                continue;
            if(request.myTypeID == 4)
            {
                request.myCurrentKill = MainCharStat.getInstance().myInventory.getQuantityOfItemByItemID(request.itemID);
                ItemRes.Item_INFO itemInfo = ItemRes.getInstance().getItemInfo(request.itemID);
                Quest q = getQuestByID(request.myQuestID);
                // The notice appears when showNotice is true; the same flag is passed to
                // updateQuests, where true skips the refresh.
                if (q.myIsShow && showNotice)
                {
                    
                    Game.getInstance().setNoticeMessage(request.myCurrentKill + " / " + request.myNumOfKill, itemInfo.myName+" get!",true);
                }
                if(request.myCurrentKill >= request.myNumOfKill)
                {
                    checkKillAll = true;


                }

            }

        }

        updateQuests(showNotice);
    }

}
