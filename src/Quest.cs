/*
 * Holds one quest's texts, rewards and ordered QuestEvents, and drives them. activate starts the
 * first event, updateEventProcess runs the actions of each active, unfinished event whose
 * conditions are all met, and endQuest or failQuest closes the quest. Progress is mirrored into
 * MainCharStat's quest-active, quest-finish and start-point records. Quests with isContinue reset
 * all their events on end or fail.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

public class Quest {
	
	public int myQuestID;
	public string myTitle;
	public string myDesc;
	public string myDescEnd;
	public string myDescFail;
	public string myDescShort;
	public int myRewardExp;
	public int myRewardCredit;
	
	public bool isContinue;
	public bool myIsShow;
	public bool myIsmainQuest;
	
	public ArrayList myRewardItem = new ArrayList();
	public ArrayList myQuestEvents = new ArrayList();
	
	public string myFinalDesc;
	
	public int myCurrentEventIndex;
	
	public bool isActivate;
	public bool isFinished;
	
	/// <summary>
	/// Written by EventCondition.setup with the kind of the condition set up most recently.
	/// </summary>
	public int myConditionID = -1;
	
	public bool isRead;
	
	private int numCounter;
	
	public Quest () {
	}//Quest
	
	/// <summary>
	/// Does nothing if the quest is already active or finished. It needs at least one event, and it
	/// raises MainCharStat's start point only when this quest id is higher.
	/// </summary>
	public void activate (bool isShowNotice) {
		
		if (isActivate) {
			return;
		}
		
		if (isFinished) {
			return;
		}//if
		
		isActivate = true;
		
		if (myIsShow) {
		Game.getInstance().setNoticeMessage("'" + myTitle + "' Started!!", string.Empty, false);
		}
		
		QuestEvent qEvent = myQuestEvents[0] as QuestEvent;
		
		MainCharStat.getInstance().myQuestActive[myQuestID] = true;
		
		if (myQuestID > MainCharStat.getInstance().myQuestStartPoint) {
			MainCharStat.getInstance().myQuestStartPoint = myQuestID;
		}//if
		
		qEvent.activate(isShowNotice, false);
		
	}//activate
	
	/// <summary>
	/// Reactivates the event in fast-pass mode, so no monsters, props or kill requests are created
	/// and no description notice is shown.
	/// </summary>
	public void resetEvent (int step, bool isShowNotice) {
		QuestEvent qe = myQuestEvents[step] as QuestEvent;
		
		qe.activate(isShowNotice, true);
	}//resetEvent
	
	public void reset (bool isShowNotice) {
		
		myCurrentEventIndex = 0;
		
		// Runs from the last event to the first, so the first event is set up last. It therefore
		// ends as MainCharStat's event start point and decides myConditionID.
		for (int i=myQuestEvents.Count - 1; i>=0; i--) {
			resetEvent(i, isShowNotice);
		}//for
		
	}//reset
	
	public void addEvent (QuestEvent qEvent) {
		
		qEvent.myQuestID = myQuestID;
		
		myQuestEvents.Add(qEvent);
	}
	
	/// <summary>
	/// Marks every event active and finished, so updateEventProcess skips them all. No actions are
	/// run.
	/// </summary>
	public void forceFinish () {
		
		foreach (QuestEvent qEvent in myQuestEvents) {
			qEvent.isEventActive = true;
			qEvent.isEventFinished = true;
		}//foreach
		
		isFinished = true;
		
	}//forceFinish
	
	/// <summary>
	/// Jumps to the event with the given id. Each earlier event is cleared and has its actions run
	/// with true, and the target is fast-pass activated with the pointer placed. Example: for
	/// events 1, 2, 3 and target 3, events 1 and 2 are cleared and run. With an unknown id, nothing
	/// changes and false is returned.
	/// </summary>
	public bool setToEvent (int EventID) {
		
		bool flag = false;
		
		foreach (QuestEvent qEvent in myQuestEvents) {
			if (qEvent.myEventID == EventID) {
				flag = true;
			}//if
		}//foreach
		
		if (flag) {
			foreach (QuestEvent qEvent in myQuestEvents) {
				
				if (qEvent.myEventID == EventID) {
					qEvent.activate(true, true);
					QuestManager.getInstance().myPointer.setActive(true, qEvent.setPointer(), myIsmainQuest);
					return true;
				}//if
				qEvent.ClearConditions();
				qEvent.runActions(true);
			}//foreach
		}//if
		
		return false;
		
	}//setToEvent
	
	public void process () {
		foreach (QuestEvent qEvent in myQuestEvents) {
			qEvent.process();
		}//foreach
	}//process
	
	public void updateEventProcess () {
		
		if (!isActivate) {
			return;
		}
		
		for (int i=0; i<myQuestEvents.Count; i++) {
			
			QuestEvent qEvent = myQuestEvents[i] as QuestEvent;
			
			// runActions sets isEventFinished, so each event's actions run only once.
			// isAllConditionFinished is evaluated first and also moves the pointer.
			if (qEvent.isAllConditionFinished() && !qEvent.isEventFinished && qEvent.isEventActive) {
				qEvent.runActions(false);	
			}//
		}//for
		
	}//updateEventProcess
	
	public void failQuest () {
		
		myFinalDesc = myDescFail;
		isFinished = true;
		
		if (isContinue) {
			reset(true);
		}//if
		
		Game.getInstance().setNoticeMessage("Quest Fail!", string.Empty, false);
		
	}//failQuest
	
	public void endQuest () {
		
		myFinalDesc = myDescEnd;
		isFinished = true;
		
		getReward();
		
		if (!MainCharStat.getInstance().myQuestFinish[myQuestID]) {
			MainCharStat.getInstance().myQuestFinish[myQuestID] = true;
		}//if
		
		// A repeatable quest goes back to its start; otherwise QuestManager drops it as the active
		// quest.
		if (isContinue) {
			reset(true);
		} else {
			QuestManager.getInstance().resetActiveQuest();
		
		}//if
		
		QuestManager.getInstance().myPointer.inActive();
		
		if (myIsShow) {
		Game.getInstance().setNoticeMessage("Quest Accomplished!", string.Empty, false);
		}
		
	}//endQuest
	
	private void getReward () {
		
		MainChar main = MainChar.getInstance();
		
		if (MainCharStat.getInstance().getSecretFlag(0)) {
			
			if (Game.getInstance().myGameStage == 1) {
				if (myQuestID == 1) {
					myRewardExp = 0;
				}//if
			}//SetNoSP
			
		}
		
		if (myRewardExp > 0) {
			Game.getInstance().setFloatMessage(myRewardExp + " Exp", MainChar.getInstance().gameObject.transform.position + new Vector3(0,1.5f,0), new Color(1, 0.9f, 0, 1), GlobalRes.FONT_SIZE);
		}//if
		
		main.myCharStat.addExp(myRewardExp);
		Game.getInstance().addCredit(myRewardCredit);
		
		for (int i=0; i<myRewardItem.Count; i++) {
			
			QuestRes.RewardItem rewardItemName = (QuestRes.RewardItem)myRewardItem[i];
			
			Item item = ItemRes.getInstance().getItemById(rewardItemName.ItemID);
			item.myQuantity = rewardItemName.quantity;
			
				if (main.myCharStat.myInventory.addItem(item)) {
					Game.getInstance().setFloatMessage(item.myName, MainChar.getInstance().gameObject.transform.position + new Vector3(0,2.5f,0), GlobalRes.RARE_COLOR[item.myRareLevel], GlobalRes.FONT_SIZE);
				} else {
					Debug.Log("Error: Cannot Add item");
				}
		}
	}//getReward
	
	public int getNumOfActiveEvent () {
		
		int counter = 0;
		
		for (int i=0; i<myQuestEvents.Count; i++) {
			
			QuestEvent qEvent = myQuestEvents[i] as QuestEvent;
			
			if (qEvent.isEventActive) {
				counter++;
			}//if
			
		}//for
		return counter;
		
	}//getNumOfActiveEvent
	
	public ArrayList getActiveEvents () {
	
		ArrayList list = new ArrayList();
	
		foreach (QuestEvent qEvent in myQuestEvents) {
			
			if (qEvent.isEventActive) {
				list.Add(qEvent);
			}
	
		}//foreach
	
		return list;
	
	}//getActiveEvents
	
	/// <summary>
	/// Returns the first active event, or a placeholder with id -1 whose description is null.
	/// </summary>
	public QuestEvent getActiceEvent () {
		
		QuestEvent qEvent = new QuestEvent();
		qEvent.myEventID = -1;
		
		foreach (QuestEvent qe in myQuestEvents) {
			
			if (qe.isEventActive) {
				return qe;
			}
		}//foreach
		
		return qEvent;
	
	}//getActiceEvent
	
	public string getStepMessage () {
		
		return getActiceEvent().myDesc;
		
	}//getStepMessage
	
	/// <summary>
	/// Points at the first unfinished event, or returns zero when every event is finished.
	/// </summary>
	public Vector3 getPointer () {
	
		foreach (QuestEvent qe in myQuestEvents) {
			
			if (!qe.isEventFinished) {
				
				Vector3 pos = qe.setPointer();
				
				return pos;
			}
		}
		
		return new Vector3();
	}
	
	public Item getRewardItemByIndex (int index) {
		
		if (index >= myRewardItem.Count) {
			Debug.Log("RewardItem: index > List.Count!!");
			return null;
		}
		
		return ItemRes.getInstance().getItemById(((QuestRes.RewardItem)myRewardItem[index]).ItemID);
		
	}//getRewardItemByIndex
	
}//Quest
