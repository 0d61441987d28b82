/*
 * Groups the conditions that must all finish and the actions that run once they do, forming one
 * step of a quest. activate sets up every condition and shows the step's description.
 * Quest.updateEventProcess polls isAllConditionFinished, which also steers the quest pointer
 * toward the first unfinished condition, then calls runActions. Quest reads isEventActive and
 * isEventFinished to find the current step.
 */
using System.Collections;
using UnityEngine;

public class QuestEvent {
	
	public int myEventID;
	
	public string myDesc;
	
	public bool isEventActive;
	public bool isEventFinished;
	
	public int myQuestID;
	
	public ArrayList myConditionList = new ArrayList();
	public ArrayList myActionList = new ArrayList();
	
	protected bool isMainQuest;
	
	public QuestEvent () {
	}//QuestEvent
	
	public void reset () {
		
		isEventActive = false;
		isEventFinished = false;
		
		for (int i=0; i<myConditionList.Count; i++) {
			EventCondition ec = myConditionList[i] as EventCondition;
			ec.reset();
		}
		
	}//reset
			   
	
	/// <summary>
	/// Records this event as the quest's start point in MainCharStat and sets up every condition.
	/// Except on a fast pass, it handles the description and notice. Finally it asks QuestManager
	/// to refresh item requests, passing whether this is a full activation.
	/// </summary>
	public void activate (bool isShowNotice, bool isFastPass) {
		
		isEventActive = true;
		bool showFlag = isShowNotice;
		
		Quest quest = QuestManager.getInstance().getQuestByID(myQuestID);
		isMainQuest = quest.myIsmainQuest;
		
		MainCharStat.getInstance().myEventStartPoint[myQuestID] = myEventID;
		
		for (int i=0; i<myConditionList.Count; i++) {
			
			EventCondition ec = myConditionList[i] as EventCondition;
			ec.setup(isFastPass);
			
		}//for
		
		if (!isFastPass) {
			
		Quest q = QuestManager.getInstance().getQuestByID(myQuestID);
		
		// A null description gets placeholder text and no notice. An empty one also suppresses the
		// notice.
		if (myDesc == null) {
			showFlag = false;
			myDesc = "TEST";
		} else if (showFlag) {
			showFlag = myDesc.Length > 0;
		}
		
		string str = getRequestQuestName();
		
		// The replacement is stored back, so the token is gone after the first activation.
		// Example: "Finish @quest" with a required quest titled A becomes "Finish A ".
		myDesc = myDesc.Replace("@quest", str);
		
		if (showFlag) {
			Game.getInstance().setNoticeMessage(myDesc, string.Empty, false);
		}
		
		}//if
		
		QuestManager.getInstance().updateRequestWhenItemAdd(!isFastPass);
		
	}//activate
	
	public bool isAllConditionFinished () {
		
		// Skips inactive conditions. It returns true for an empty list or when all conditions are
		// inactive, and false at the first unfinished one after pointing at it.
		for (int i=myConditionList.Count, j=0; j<i; j++) {
			
			EventCondition ec = myConditionList[j] as EventCondition;
			
			if (!ec.isActivate) {
				continue;
			}//if
			
			if (!ec.isConditionFinsihed()) {
				
				if ((myDesc == null || myDesc.Length > 0) && QuestManager.getInstance().myCurrentQuest.myQuestID == myQuestID) {
					Vector3 pointPos = ec.createPointer();
					bool isActivateFlag = pointPos != Vector3.zero;
					// A zero position hides the pointer. Kill, destroy and spawn-clear kinds use
					// the target color; the others use the default color.
					QuestManager.getInstance().myPointer.setActive(isActivateFlag, pointPos, isMainQuest);
					
					if (ec.myConditionID == EventCondition.CONDITION_TARGET_KILL ||
						ec.myConditionID == EventCondition.CONDITION_NUM_KILL ||
						ec.myConditionID == EventCondition.CONDITION_OBJ_DESTORY ||
						ec.myConditionID == EventCondition.CONDITION_SP_CLEAR) {
				
					QuestManager.getInstance().myPointer.setTargetColor();
				
					} else {
				
					QuestManager.getInstance().myPointer.setDefaultColor();
				
					}//if
					
				}//if
				
				return false;
				
			}//if
			
		}//for
		
		return true;
		
	}//isAllConditionFinished
	
	public void ClearConditions () {
		
		for (int i=0; i<myConditionList.Count; i++) {
			
			EventCondition ec = myConditionList[i] as EventCondition;
			ec.clearCondition();
			
		}//for
		
	}//ClearConditions
	
	/// <summary>
	/// Marks the event finished before running actions. The flag is passed on to each action and is
	/// true when Quest.setToEvent skips the event.
	/// </summary>
	public void runActions (bool flag) {
		
		isEventFinished = true;
		
		for (int i=0; i<myActionList.Count; i++) {
			EventAction ac = myActionList[i] as EventAction;
			ac.runAction(flag);
		}//for
	
	}//runActions
	
	public int getNumKill () {
		for (int i=0; i<myConditionList.Count; i++) {
			EventCondition ec = myConditionList[i] as EventCondition;
			if (ec.myConditionID == EventCondition.CONDITION_NUM_KILL) {
				return ec.myNumOfKill;
			}//if
			
		}//for
		return -1;
	}//getNumKill
	
	public int getTargetTypeID () {
		for (int i=0; i<myConditionList.Count; i++) {
			EventCondition ec = myConditionList[i] as EventCondition;
			if (ec.myConditionID == EventCondition.CONDITION_TARGET_KILL ||
				ec.myConditionID == EventCondition.CONDITION_NUM_KILL) {
				return ec.myMonsterTypeID;
			}//if
		}//for
		return -1;
	}//getTargetTypeID
	
	/// <summary>
	/// Inactive conditions count as unfinished here, because isConditionFinsihed returns false for
	/// them, unlike in isAllConditionFinished. When all are finished, a placeholder with id -1 is
	/// returned.
	/// </summary>
	public EventCondition getActiveCondition () {
		
		foreach (EventCondition ec in myConditionList) {
			bool flag = ec.isConditionFinsihed();
			if (!flag) {
				return ec;
			}
		}//foreach
		
		EventCondition nullFlagEC = new EventCondition();
		nullFlagEC.myConditionID = -1;
		
		return nullFlagEC;
	
	}//getActiveCondition
	
	public Vector3 setPointer () {
		
			EventCondition ec = getActiveCondition();
			
			if (ec.myConditionID != -1) {
				Vector3 pos = ec.createPointer();
				return pos;
			}
		
		return Vector3.zero;
		
	}
	
	public void process () {
		foreach (EventCondition ec in myConditionList) {
			ec.process();
		}//foreach
	}//process
	
	/// <summary>
	/// Joins the titles of the required quests. Example: titles A then B give "A , B ", and with no
	/// quest-finish condition the result is empty.
	/// </summary>
	public string getRequestQuestName () {
	
		string str = string.Empty;
	
		for (int i=0; i<myConditionList.Count; i++) {
		
		EventCondition ec = myConditionList[i] as EventCondition;
		
			if (ec.myConditionID == EventCondition.CONDITION_QUESTFINISH) {
		
			for (int j=0; j<ec.myRequestQuestIDList.Count; j++) {
				
				string strID = (string)ec.myRequestQuestIDList[j];
				
				Debug.Log("Name: " + int.Parse(strID));
				
				Quest q = QuestManager.getInstance().getQuestByID(int.Parse(strID));
				
				if (str.Length > 0) {
					str = str + ", " + q.myTitle + " ";
				} else {
					str = str + q.myTitle + " ";
				}//if
				
			}//for
		
			}//if
		
		}//for
		
		return str;
		
	}//getRequestQuestName
	
}//QuestEvent
