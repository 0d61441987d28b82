/*
 * Keeps one shared list of quest events, looked up by one-based id, and lets callers mark events
 * finished or activate them. The last instance constructed, or the last one on which init is
 * called, becomes the one getInstance returns.
 */
using System.Collections;
using UnityEngine;

public class EventManager {
	
	private static EventManager _instance;
	
	public ArrayList myEventArray = new ArrayList();
	
	public EventManager () {
		_instance = this;
	}
	
	public static EventManager getInstance () {
		return _instance;
	}
	
	public void init () {
		_instance = this;
	}//init
	
	public QuestEvent getEventByID (int eventID) {
		
		// Assumes event id n sits at index n-1; for example, id 4 is read from index 3. If the
		// stored event's id differs, a placeholder with id -1 is returned, which callers test for.
		QuestEvent qe = myEventArray[eventID-1] as QuestEvent;
		
		if (qe.myEventID == eventID) {
			return qe;
		}
		
		return new QuestEvent() {myEventID = -1};
		
	}//getEventByID
	
	public void eventFinishByID (int eventID) {
		
		QuestEvent qe = getEventByID(eventID);
		
		if (qe.myEventID != -1) {
			qe.isEventFinished = true;
		}
	}//eventFinishByID
	
	public void activateEventByID (int eventID, bool isShowNotice) {
		
		QuestEvent qe = getEventByID(eventID);
		
		if (qe.myEventID != -1) {
			
			// Showing a notice means a full activation, and no notice means a fast pass. The
			// pointer is reset when the event's quest is current or the current quest is finished.
			qe.activate(isShowNotice, !isShowNotice);
			
			if ( QuestManager.getInstance().myCurrentQuest.myQuestID == qe.myQuestID ||
			  	 QuestManager.getInstance().myCurrentQuest.isFinished) {
				QuestManager.getInstance().resetPointer(qe.myQuestID);
			}
			
		}//if
	}//activateEvent
	
	
	public const int CONDITION_TRIGGER		= 0;
	public const int CONDITION_NUM_KILL		= 1;
	public const int CONDITION_TARGET_KILL	= 2;
	public const int CONDITION_START		= 3;
}
