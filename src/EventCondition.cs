/*
 * Tracks one requirement that a quest event must meet, with the kind chosen by myConditionID,
 * through a setup, check, reset and clear cycle. setup prepares the world for that kind: it
 * enables a trigger, spawns a target monster, instantiates a prop, activates a spawn point, starts
 * a timer, or registers a QuestManager.QuestRequest for kill or item counts. isConditionFinsihed
 * polls that state, reset rebuilds it and clearCondition tears it down. obj_Pointer holds the
 * object the quest pointer aims at, and req holds the request shared with QuestManager, whose
 * counters are read here. process must run each frame for timer conditions to count down.
 */
using System.Collections;
using UnityEngine;

public class EventCondition {
	
	/// <summary>
	/// The prepare methods treat a spawn or trigger id of -1 as unset; createPointer and
	/// clearCondition act on a spawn or trigger only when its id is above 0.
	/// </summary>
	public int mySpawnID;
	public int myMonsterTypeID;
	public int myTriggerID;
	/// <summary>
	/// Serves as the kill target for kill requests and also as the required item count for item
	/// collection.
	/// </summary>
	public int myNumOfKill;
	/// <summary>
	/// Set by setup and cleared by reset. While it is false, isConditionFinsihed returns false and
	/// process does not count the timer down.
	/// </summary>
	public bool isActivate;
	
	/// <summary>
	/// Latch: once a check sets it, later checks return true without re-evaluating until reset
	/// clears it.
	/// </summary>
	private bool isFinished;
	
	public float myDuration;
	public string itemID;
	
	public string myObjName;
	
	/// <summary>
	/// The object the pointer aims at. It is the spawned monster for target kill, the instantiated
	/// prop for object destroy, and the spawn point object for numeric kills.
	/// </summary>
	public GameObject obj_Pointer;
	
	/// <summary>
	/// The switches also handle the value 10, which has no constant, as item collection.
	/// </summary>
	public const int CONDITION_TRIGGER_ON		= 0;
	public const int CONDITION_NUM_KILL			= 1;
	public const int CONDITION_TARGET_KILL		= 2;
	public const int CONDITION_START			= 3;
	public const int CONDITION_TRIGGER_ONCE		= 4;
	public const int CONDITION_QUESTFINISH		= 5;
	public const int CONDITION_OBJ_DESTORY		= 6;
	public const int CONDITION_SP_CLEAR			= 7;
	public const int CONDITION_ISSECRET			= 8;
	public const int CONDITION_TIMER			= 9;

	
	/// <summary>
	/// -1 marks a placeholder condition returned by QuestEvent.getActiveCondition.
	/// </summary>
	public int myConditionID = -1;	
	/// <summary>
	/// Entries are quest ids stored as strings and parsed with int.Parse when read.
	/// </summary>
	public ArrayList myRequestQuestIDList = new ArrayList();
	
	private QuestManager.QuestRequest req;
	
	public int mySecretID = -1;
	
	/// <summary>
	/// Must be set before setup, because setup and the prepare methods read its quest id and
	/// description.
	/// </summary>
	public QuestEvent myParentEvent;
	
	public float myTimer;
	
	/// <summary>
	/// Copied into ChestNormal.packageID when the spawned prop has that component.
	/// </summary>
	public int myLootPackID = 1;
	
	protected bool isMainQuest;
	
	protected bool isSetup;
	
	public EventCondition () {
		
	}//EventCondition
	
	/// <summary>
	/// Copies the main-quest flag, marks the condition active and prepares it by kind. With
	/// isFastPass true, the numeric-kill, target-kill, object-destroy and spawn-clear kinds are not
	/// prepared, so no monster, prop or kill request is created. Triggers and timers are still
	/// prepared, and item collection still registers its request.
	/// </summary>
	public void setup (bool isFastPass) {
		
		Quest quest = QuestManager.getInstance().getQuestByID(myParentEvent.myQuestID);
		isMainQuest = quest.myIsmainQuest;
		
		isActivate = true;
		
		Quest qe = QuestManager.getInstance().getQuestByID(myParentEvent.myQuestID);
		// Records the kind of this condition on the quest. When an event has several conditions,
		// the one set up last wins.
		qe.myConditionID = myConditionID;
		
		switch (myConditionID) {
			
			case CONDITION_TRIGGER_ON: {
				
				prepareTrigger();
				
			}break;
			
			case CONDITION_NUM_KILL: {
				
				if (!isFastPass) {
					
					prepareForNumKill(mySpawnID, myMonsterTypeID, myNumOfKill);
					
				}//if
				
			}break;
			
			case CONDITION_TARGET_KILL: {
				
				if (!isFastPass) {
					
					prepareForTargetKill();
					
				}//if
				
			}break;
			
			case CONDITION_START: {
				
			}break;
			
			case CONDITION_TRIGGER_ONCE: {
				
				prepareTrigger();
				
			}break;
			
			case CONDITION_QUESTFINISH: {
				
			}break;
			
			case CONDITION_OBJ_DESTORY: {
				
				if (!isFastPass) {
					
					prepareForDestoryObject();
					
				}//if
				
			}break;
			
			case CONDITION_SP_CLEAR: {
				if (!isFastPass) {
					
					prepareClearSpawnPoint();
					
				}//if
			}break;
			
			case CONDITION_ISSECRET: {
			}break;
			
			case CONDITION_TIMER: {
				
				prepareTimer();
				
			}break;
			
			case 10: {
				
				prepareItemCollect(isFastPass);
				
			}break;
			
		}//switch
		
	}//setup
	
	/// <summary>
	/// Deactivates the condition and clears its latch, then undoes or rebuilds it by kind. Numeric
	/// kill drops its request. Target kill deactivates the spawn point and removes its enemies.
	/// Object destroy, spawn clear and timer prepare themselves again, even though the condition
	/// stays inactive until the next setup.
	/// </summary>
	public void reset () {
		
		isActivate = false;
		isFinished = false;
		
		switch (myConditionID) {
			
			case CONDITION_TRIGGER_ON: {
				resetTrigger();
			}break;
			
			case CONDITION_NUM_KILL: {
				resetNumKill();
			}break;
			
			case CONDITION_TARGET_KILL: {
				resetTargetKill();
			}break;
			
			case CONDITION_START: {
				
			}break;
			
			case CONDITION_TRIGGER_ONCE: {
				resetTrigger();
			}break;	
			
			case CONDITION_QUESTFINISH: {
				
			}break;	
			
			case CONDITION_OBJ_DESTORY: {
				
				// Unregisters the old prop from PropsManager before destroying it, so the list
				// does not keep a component of a destroyed object.
				if (obj_Pointer != null) {
					PropsManager.getInstance().myPropsArray.Remove(obj_Pointer.GetComponent<Props>());
				}//if
				destoryPointer();
				prepareForDestoryObject();
				
			}break;	
			
			case CONDITION_SP_CLEAR: {
				prepareClearSpawnPoint();
			}break;
			
			case CONDITION_ISSECRET: {
			}break;
			
			case CONDITION_TIMER: {
				
				prepareTimer();
				
			}break;
			
			case 10: {
				// A finished request is dropped so that prepareItemCollect registers a new one. An
				// unfinished request is kept, and prepareItemCollect then returns early.
				if (req != null && req.isFinish) {
					req = null;
				}//if
				prepareItemCollect(false);
			}break;			
		
		}//switch
		
	}//reset
	
	/// <summary>
	/// Checks completion by kind. Numeric kill, target kill and start latch isFinished, and
	/// trigger-once latches it in its helper. The other kinds are re-evaluated on each call, so
	/// trigger-on becomes false again if the trigger goes inactive. Several checks have side
	/// effects: they destroy the pointer, unregister requests or consume inventory items.
	/// </summary>
	public bool isConditionFinsihed () {
		
		if (!isActivate) {
			return false;
		}//if
		
		if (isFinished) {
			return isFinished;
		}//if
		
		switch (myConditionID) {
			
			case CONDITION_TRIGGER_ON: {
				
				return isTriggerOn();
				
			}
			
			case CONDITION_NUM_KILL: {
				
				if (isNumKillReach()) {
					isFinished = true;
					return true;
				}//if
				
			}break;
			
			case CONDITION_TARGET_KILL: {
				
				if (isTargetKill()) {
					isFinished = true;
					return true;
				}//if
				
			}break;
			
			case CONDITION_START: {
				
				if (isStartEnable()) {
					isFinished = true;
					return true;
				}//if
				
			}break;
			
			case CONDITION_TRIGGER_ONCE: {
				
				return isTriggerArrivedAtOnce();
			}			
			
			case CONDITION_QUESTFINISH: {
				
				return isAllRequestQuestFinish();
				
			}
			
			case CONDITION_OBJ_DESTORY: {
				
				return isTargetDestory();
				
			}
			
			case CONDITION_SP_CLEAR: {
				
				return isSpawnPointClear();
				
			}
			
			case CONDITION_ISSECRET: {
				
				// Completion is read from the player's secret flag at index mySecretID.
				MainCharStat myStat = MainCharStat.getInstance();
				return myStat.getSecretFlag(mySecretID);
				
			}
			
			case CONDITION_TIMER: {
				
				return getisTimeUp();
				
			}
			
			case 10: {
				
				return isItemCollected();
				
			}
			
		}//switch
		
		return false;
		
	}//isConditionFinished
	
	/// <summary>
	/// Returns the world position the pointer should aim at, or Vector3.zero when there is none.
	/// QuestEvent.isAllConditionFinished treats zero as a signal to hide the pointer. Kinds without
	/// a case return zero.
	/// </summary>
	public Vector3 createPointer () {
		
		Vector3 vt = Vector3.zero;
		
		switch (myConditionID) {
		
			case CONDITION_TRIGGER_ON: {
				
				Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
				
				vt = trigger.gameObject.transform.position;
	
			}break;
			
			case CONDITION_NUM_KILL: {
				
				if (mySpawnID > 0) {
				
					SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
					vt = sp.gameObject.transform.position;
				}//if
				
			}break;
			
			case CONDITION_TARGET_KILL: {
				
				if (mySpawnID > 0) {
					
					// The pointer is retargeted to the live monster only while the parent quest is
					// the current quest. Otherwise the result stays zero.
					if (QuestManager.getInstance().myCurrentQuest.myQuestID == myParentEvent.myQuestID) {
						SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
						
						if (obj_Pointer) {
							QuestManager.getInstance().myPointer.setTarget(obj_Pointer);
							vt = obj_Pointer.transform.position;
						}
					}
				}//if
				
			}break;
			
			case CONDITION_START: {
				
			}break;
			
			case CONDITION_TRIGGER_ONCE: {
				
				Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
				
				// A trigger whose own id is -1 is treated as absent, which yields zero.
				if (trigger.myTriggerID == -1) {
					vt = Vector3.zero;
				} else {
					vt = trigger.gameObject.transform.position;
				}
				
			}break;
			
			case CONDITION_QUESTFINISH: {
				
			}break;
			
			case CONDITION_OBJ_DESTORY: {
				
				if (obj_Pointer) {
					vt = obj_Pointer.transform.position;
				}
				
			}break;
			
			case CONDITION_SP_CLEAR: {
				
				if (mySpawnID > 0) {
					SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
					vt = new Vector3(sp.gameObject.transform.position.x, -300, sp.gameObject.transform.position.z);
				}
				
			}break;
			
			case CONDITION_ISSECRET: {
				
				if (Game.getInstance().myGameStage == 1 && mySecretID == 0) {
					
					Trigger trig = TriggerManager.getInstance().getTriggetByID(12);
					vt = trig.gameObject.transform.position;
					
				}//if
				
			}break;
			
			case CONDITION_TIMER: {
				
			}break;
			
		}
		
		return vt;
	}//createPointer
	
	//MARK: Conditions
	
	private void destoryPointer () {
		
		// Unity's Destroy takes effect later in the frame. Nulling the field makes isTargetDestory
		// and the other checks see the pointer as gone at once.
		if (obj_Pointer != null) {
			GameObject.Destroy(obj_Pointer);
			obj_Pointer = null;
		}//if
		
	}
	
	private void resetTrigger () {
		
		Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
		trigger.setIsEnable(false);
		
		destoryPointer();
	}//resetTrigger
	
	private void resetTargetKill () {
		
		SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
		sp.isActivate = false;
		
		sp.removeAllEnemy();
		
	}//resetTargetKill
	
	private void resetNumKill () {
		QuestManager.getInstance().removeRequest(req);
		req = null;
	}//resetNumKill
	
	/// <summary>
	/// Returns false when the parent quest is not the current quest, the quest is hidden, or the
	/// event description is empty; a null description passes. The pointer is switched on only when
	/// the quest is also MainCharStat's current quest. The method still returns true otherwise, so
	/// callers may recolor the pointer without it being active.
	/// </summary>
	private bool setupPointer (Vector3 pos) {
		
		if (myParentEvent.myQuestID != QuestManager.getInstance().myCurrentQuest.myQuestID) {
			return false;
		}
		
		Quest q = QuestManager.getInstance().getQuestByID(myParentEvent.myQuestID);
		
		if (!q.myIsShow) {
			return false;
		}
		
		if (myParentEvent.myDesc != null && myParentEvent.myDesc.Length <= 0) {
			return false;
		}
		
		if (myParentEvent.myQuestID == MainCharStat.getInstance().getCurrentQuestID()) {
			QuestManager.getInstance().myPointer.setActive(true, pos, isMainQuest);
		}
		return true;
		
	}//setupPointer
	
	
	private void prepareTrigger () {
		
		Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
		
		// A returned trigger whose id is -1 is treated as not found, so nothing is enabled or
		// pointed at.
		if (trigger.myTriggerID == -1) {
			return;
		}
		
		trigger.setIsEnable(true);
		
		if (setupPointer(trigger.gameObject.transform.position)) {
			QuestManager.getInstance().myPointer.setDefaultColor();
		}
	}//prepareTrigger
	
		
	/// <summary>
	/// Activates the spawn point and spawns one monster of myMonsterTypeID inside the point's
	/// radius. The model is loaded from the Resources path "GameObject/Enemy/" plus the model name.
	/// The monster is stored as obj_Pointer, the pointer is aimed through createPointer, and the
	/// camera pans to the monster.
	/// </summary>
	private void prepareForTargetKill () {
		
		Vector3 pos = Vector3.zero;
		
		if (mySpawnID == -1) {
			Debug.Log(" mySpawnID cannot = -1");
			return;
		}
		
		SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
		sp.isActivate = true;
		
		pos = sp.gameObject.transform.position;
		
		EnemyRes.Enemy_INFO info = EnemyRes.getInstance().getEnemyInfo(myMonsterTypeID);
		
		GameObject objEnemy = (GameObject)Resources.Load("GameObject/Enemy/" + info.myModelName);
		
		obj_Pointer = sp.AddMonster(objEnemy, pos, sp.myRadius);
		
		if (setupPointer(createPointer())) {
			QuestManager.getInstance().myPointer.setTargetColor();
		}
		
		Game.getInstance().PanCamToPosTimer(obj_Pointer, 0.5f);
		
	}//prepareForTargetKill
	
	/// <summary>
	/// Encodes the spawn/enemy combination as the request type. No spawn (&lt;=0) and no enemy
	/// (&lt;0) gives 0, no spawn with an enemy gives 2, spawn with enemy gives 3, and spawn without
	/// enemy gives 1. Example: spawnPointID 5 and enemyID -1 give type 1 and point at spawn 5.
	/// spawnPointID 0 is already caught by the first two branches.
	/// </summary>
	private void prepareForNumKill (int spawnPointID, int enemyID, int numKill) {
		
		int type = 0;
		
		if (spawnPointID <= 0 && enemyID < 0) {
			type = 0;
		} else if (spawnPointID <= 0 && enemyID >= 0) {
			type = 2;
		} else if (spawnPointID >= 0 && enemyID >= 0) {
			type = 3;
			obj_Pointer = SpawnPointManager.getInstance().getSpawnPointByID(spawnPointID).gameObject;
		} else if (spawnPointID >= 0 && enemyID < 0) {
			type = 1;
			obj_Pointer = SpawnPointManager.getInstance().getSpawnPointByID(spawnPointID).gameObject;
		}
		
		req = new QuestManager.QuestRequest();
		req.myQuestID = myParentEvent.myQuestID;
		req.myTypeID = type;
		req.myNumOfKill = numKill;
		req.mySpawnPointID = spawnPointID;
		req.myEnemyID = enemyID;
		// Added to QuestManager's list, which is where the kill count is kept. resetNumKill and
		// isNumKillReach remove it through removeRequest.
		QuestManager.getInstance().myQuestRequestList.Add(req);
		
		if (spawnPointID > 0) {
			if (setupPointer(obj_Pointer.transform.position)) {
				
				QuestManager.getInstance().myPointer.setTargetColor();
			}
		}
		
	}//prepareForNumKill
	
	/// <summary>
	/// Decrements by frame time only while the game status is normal and the condition is active.
	/// It stops once the timer reaches 0 or below, so it may end slightly negative. getisTimeUp
	/// treats &lt;= 0 as done, so a duration of 0 is up at once.
	/// </summary>
	public void process () {
		
		if (myTimer > 0) {
			
			if (Game.getInstance().myGameStatus == Game.STATUS_NORMAL && isActivate) {
				myTimer -= Time.deltaTime;
			}//if
			
		}//if
		
	}//process
	
	/// <summary>
	/// Instantiates the named drop object at the trigger's position and registers its Props
	/// component with PropsManager. The condition finishes once obj_Pointer becomes null, that is,
	/// once the object is destroyed.
	/// </summary>
	private void prepareForDestoryObject () {
		
		Vector3 pos = Vector3.zero;
	
		if (myTriggerID == -1) {
			Debug.Log(" trigger Point cannot = -1");
			return;
		}
		
		Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
		pos = trigger.gameObject.transform.position;
		
		GameObject myObj = GeneralResourceManager.getInstance().getDropItemObject(myObjName);
		
		obj_Pointer = GameObject.Instantiate(myObj, pos, Quaternion.identity) as GameObject;
		
		ChestNormal chestNormal = obj_Pointer.GetComponent<ChestNormal>();
		if (chestNormal) {
			chestNormal.packageID = myLootPackID;
		}
		
		Props pp = obj_Pointer.GetComponent<Props>();
		PropsManager.getInstance().myPropsArray.Add(pp);
		
		
		if (setupPointer(pos)) {
		QuestManager.getInstance().myPointer.setTargetColor();
		}		
		
	}//prepareForDestoryObject
	
	/// <summary>
	/// Only activates the spawn point; completion comes from SpawnPoint.isAllClear.
	/// </summary>
	private void prepareClearSpawnPoint () {
		
		if (mySpawnID == -1) {
			Debug.Log(" mySpawnID cannot = -1");
			return;
		}
		
		SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
		sp.isActivate = true;
		
		if (setupPointer(sp.gameObject.transform.position)) {
		QuestManager.getInstance().myPointer.setTargetColor();
		}
		
	}
	
	private void prepareTimer () {
		
		myTimer = myDuration;
		
	}//prepareTimer
	
	
	/// <summary>
	/// Registers one type-4 request carrying the item id and required count. An existing req makes
	/// this a no-op, so repeated setup does not add duplicates.
	/// </summary>
	private void prepareItemCollect (bool fastPass) {
		
		if (req != null) {
			return;
		}//if
		
		req = new QuestManager.QuestRequest();
		req.myQuestID = myParentEvent.myQuestID;
		req.myTypeID = 4;
		req.itemID = itemID;
		req.myNumOfKill = myNumOfKill;
		QuestManager.getInstance().myQuestRequestList.Add(req);
		
	}//prepareItemCollect
	
	
	
	//MARK: Event Check
	
	private bool isTriggerOn () {
		
		// Not latched: the result follows trigger.isActive on every call, and the pointer is
		// destroyed whenever the trigger is on.
		bool result = false;
		
		Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
		
		result = trigger.isActive;
		
		if (result) {
			destoryPointer();
		}//if
		
		return result;
		
	}//isTriggerOn
	
	/// <summary>
	/// With no request, such as after a fast-pass setup, the kill count counts as reached. Example:
	/// myNumOfKill 3 finishes once myCurrentKill reaches 3, which also marks and unregisters the
	/// request.
	/// </summary>
	private bool isNumKillReach () {
		
		if (req == null) {
			return true;
		}//if
		
		if (req.myCurrentKill >= req.myNumOfKill) {
			req.isFinish = true;
			QuestManager.getInstance().removeRequest(req);
			return true;
		}//if
		
		return false;
		
	}//isNumKillReach
	
	private bool isTargetKill () {
		
		// A missing or destroyed monster counts as killed. An object without an Enemy component
		// never does.
		if (!obj_Pointer) {
			return true;
		} else {
			
			Enemy enemy = obj_Pointer.GetComponent(typeof(Enemy)) as Enemy;
			
			if (enemy) {
				return enemy.getIsDie();
			} else {
				return false;
			}//if
		}//if
		
	}//isTargetKill
	
	private bool isStartEnable () {
		return true;
	}
	
	private bool isTriggerArrivedAtOnce () {
		
		Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
		
		// Latches on the first call that sees the trigger active and stays true even if the
		// trigger later deactivates.
		if (trigger.isActive) {
			isFinished = true;
			destoryPointer();
		}
		
		return isFinished;
	}//isTriggerArrivedAtOnce
	
	private bool isAllRequestQuestFinish () {
		
		// Refreshes each required quest's events before reading isFinished and stops at the first
		// unfinished one. An empty list returns true.
		for (int i=0; i<myRequestQuestIDList.Count; i++) {
			
			Quest q = QuestManager.getInstance().getQuestByID(int.Parse((string)myRequestQuestIDList[i]));
			q.updateEventProcess();
			
			if (!q.isFinished) {
				return false;
			}//if
			
		}//for
		
		return true;
		
	}//isAllRequestQuestFinish
	
	private bool isTargetDestory () {
		// Unity's == null is also true for a destroyed object, so destruction by gameplay finishes
		// the condition.
		return (obj_Pointer == null);
	}
	
	private bool isSpawnPointClear () {
		SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
		return sp.isAllClear();
	}
	
	/// <summary>
	/// Hides the pointer and destroys the spawned prop for object destroy. For target kill, it sets
	/// the live monster's enemy id to -1 and detaches it from its spawn point. It then deactivates
	/// the spawn point and disables the trigger when their ids are positive. Quest.setToEvent uses
	/// this when skipping events.
	/// </summary>
	public void clearCondition () {
	
		QuestManager.getInstance().myPointer.inActive();
		
		if (myConditionID == CONDITION_OBJ_DESTORY) {
			GameObject.Destroy(obj_Pointer);
		} else if (myConditionID == CONDITION_TARGET_KILL && obj_Pointer) {
			SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
			Enemy enemy = obj_Pointer.GetComponent(typeof(Enemy)) as Enemy;
			enemy.myEnemyID = -1;
			sp.removeMonster(enemy);
		}//if
		
		if (mySpawnID > 0) {
			SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(mySpawnID);
			sp.isActivate = false;
		}
		
		if (myTriggerID > 0) {
			Trigger trigger = TriggerManager.getInstance().getTriggetByID(myTriggerID);
			trigger.setIsEnable(false);
		}
		
	}//clearCondition
	
	public bool getisTimeUp () {
		return myTimer <= 0;
	}//getisTimeUp
	
	/// <summary>
	/// Needs req, which setup creates for item collection. Example: needing 5 with myCurrentKill 5
	/// finishes the request, unregisters it and removes every inventory item with that id, not just
	/// 5. Later calls return true through isFinish.
	/// </summary>
	public bool isItemCollected () {
		
		if (req.isFinish) {
			return true;
		}//if
		
		if (req.myCurrentKill >= req.myNumOfKill) {
			req.isFinish = true;
			QuestManager.getInstance().removeRequest(req);
			
			MainCharStat.getInstance().myInventory.RemoveAllItemByItemID(itemID);
			
			return true;
		}//if
		return false;
	}//isItemCollected
	
}//EventCondition
