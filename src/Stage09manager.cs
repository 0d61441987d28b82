/*
 * Drives a stage with three rooms (A, B, C). At start it hides every room prop and opens the
 * doors, and it later turns prop slots and spawn point groups on or off. It opens the doors again
 * once the active spawn group has no enemies left. ChangeRoomPropsById records the room as a digit
 * in mySpwanPoint. ChangeSpwanPointByProps and checkMySPEnemy put that digit in front of a
 * two-digit index to build spawn point IDs, so a room must be chosen before spawn groups are used.
 * FixedUpdate polls checkMySPEnemy on a timer, and groups 3 to 5 hold back a second wave that must
 * also be cleared.
 */
using UnityEngine;

public class Stage09manager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened instance, which getInstance returns.
	/// </summary>
	public static Stage09manager _instance;
	public GameObject[] PropsRoomA;
	public GameObject[] PropsRoomB;
	public GameObject[] PropsRoomC;
	public GameObject[] door;
	/// <summary>
	/// Upper bound for myMark: SetmyMark clamps to it and IsMaxMark compares against it.
	/// </summary>
	private int myMaxMark = 42;
	public int myMark = 0;
	/// <summary>
	/// Number of prop slots per room that ChangeAllProps walks (0 to 6), so each room array needs
	/// at least this many entries.
	/// </summary>
	private static int myMaxPropsById = 7;

	public bool canCheckEnemy = false;

	private int mySPID = 0;

	/// <summary>
	/// Set when group 3, 4 or 5 is activated. While it is set, FixedUpdate will not open the doors,
	/// and checkMySPEnemy releases the group's second wave once its points are empty.
	/// </summary>
	private bool HaveWave2SpawnPoint = false;
	private bool canActiveOtherSp=false;

	/// <summary>
	/// Room digit "1", "2" or "3", written by ChangeRoomPropsById and used as the leading digit of
	/// every spawn point ID.
	/// </summary>
	string mySpwanPoint=string.Empty;
	string mystage6Sp =string.Empty;

	/// <summary>
	/// Seconds left before the next enemy check. checkMySPEnemy resets it to 5, or to 20 after
	/// group 5 releases its second wave.
	/// </summary>
	float checkTime = 10;
	public bool myInitFlag = false;
	void Awake(){
		_instance = this;
		myInitFlag = true;
	}
	public static Stage09manager getInstance(){
		return _instance;
	}

	void Start () {
		myMark = 0;
		// ChangeAllProps goes A, B, C for each slot, so it also leaves mySpwanPoint at "3" until
		// another room is chosen.
		ChangeAllProps (false);
		ChangeRoomDoor (true);
		Game.getInstance ().Stage09ManagerFlag = true;
	}

	public void SetmyMark(int mark){
		// Adds mark without passing myMaxMark: for example, myMark 40 plus 5 gives 42, not 45.
		if (myMark + mark > myMaxMark) {
			myMark =myMaxMark;
		} else {
			myMark+=mark;		
		}
	}
	public bool IsMaxMark(){
		if (myMark < myMaxMark) {
			return false;		
		}
		return true;
	}
	/// <summary>
	/// Turns one spawn group on or off and remembers it in mySPID for checkMySPEnemy. An ID is the
	/// room digit followed by a two-digit index, so room "2" with index 7 gives "207". Groups 3, 4
	/// and 5 also set HaveWave2SpawnPoint.
	/// </summary>
	public void ChangeSpwanPointByProps(bool flag, int ID){
		mySPID = ID;
		switch (ID) {
		case 0:
			for(int i =1;i<6;i++){
				string mySpawnPointKey = mySpwanPoint +"0" +i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}
			break;
		case 1:
			for(int i =6;i<9;i++){
				string mySpawnPointKey = mySpwanPoint +"0" +i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}
			break;
		case 2:
			for(int i =9;i<14;i++){
				string mySpawnPointKey;
				// Indices below 10 get a leading zero so every ID has three digits.
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}
			break;
		case 3:
			for(int i =14;i<21;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}

			HaveWave2SpawnPoint = true;
			break;
		case 4:
			for(int i =26;i<29;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}
			HaveWave2SpawnPoint = true;
			break;
		case 5:
			for(int i =31;i<34;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				changemySPByID(int.Parse(mySpawnPointKey),flag);
			}
			HaveWave2SpawnPoint = true;
			break;
		}
	}
	public void closeAllSpwanPointById(){
		// Turns off points 1 to 40 of each room, which are IDs 101-140, 201-240 and 301-340.
		for(int j = 100;j<=300;j+=100){
			for(int i=j+1;i<=j+40; i++){
				SpawnPoint spt = SpawnPointManager.getInstance().getSpawnPointByID(i);
				spt.myQuestActivate = false;
				spt.isActivate= false;
			}
		}
	}
	
	void FixedUpdate () {
		if (checkTime > 0 && canCheckEnemy) {
						checkTime -= Time.deltaTime;		
				}else{
					// checkMySPEnemy is evaluated first, so on every step that reaches this branch
					// it runs, resets checkTime and may release a second wave, even while
					// canCheckEnemy is false.
					if (checkMySPEnemy () &&canCheckEnemy &&!HaveWave2SpawnPoint) {
							ChangeRoomDoor (true);
							canCheckEnemy = false;			
					}
				}
		
	}
	void changemySPByID(int mySPointID ,bool flag){
		SpawnPoint spt = SpawnPointManager.getInstance().getSpawnPointByID(mySPointID);
		spt.reset();	
		spt.myQuestActivate =flag;	
		spt.isActivate =flag;	
	}
	/// <summary>
	/// Returns true only when every point of group mySPID has an empty enemy list; any occupied
	/// point returns false at once. For groups 3 to 5 with a wave pending, all-empty points instead
	/// activate the second wave and return false, which keeps the doors shut.
	/// </summary>
	bool checkMySPEnemy(){
		checkTime = 5;
		switch (mySPID) {
		case 0:
			for(int i =1;i<6;i++){
				string mySpawnPointKey = mySpwanPoint +"0" +i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
			}
			break;
			case 1:
			for(int i =6;i<9;i++){
				string mySpawnPointKey = mySpwanPoint +"0" +i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
			}
			break;
			case 2:
			for(int i =9;i<14;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
			}
			break;
			case 3:
			// Checks indices 14 to 25, which covers both the first-wave points 14-20 and the
			// second-wave points 22-25 activated below.
			for(int i =14;i<26;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
				// Reached only for empty points, so after the loop a set flag means all of them
				// were empty while a second wave was pending.
				if(HaveWave2SpawnPoint)
					canActiveOtherSp = true;
			}
			if(canActiveOtherSp){
				for(int i =22;i<26;i++){
					string mySpawnPointKey;
					if(i<10)
					mySpawnPointKey = mySpwanPoint +"0" +i;
					else
					mySpawnPointKey = mySpwanPoint+  i;
					changemySPByID(int.Parse(mySpawnPointKey),true);
				}
				HaveWave2SpawnPoint = false;
				canActiveOtherSp= false;
				return false;
			}
			break;
			case 4:
			for(int i =26;i<31;i++){
				string mySpawnPointKey;
				if(i<10)
				mySpawnPointKey = mySpwanPoint +"0" +i;
				else
				mySpawnPointKey = mySpwanPoint+  i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
				if(HaveWave2SpawnPoint)
					canActiveOtherSp = true;
			}
			if(canActiveOtherSp){
				for(int i =29;i<31;i++){
					string mySpawnPointKey;
					if(i<10)
						mySpawnPointKey = mySpwanPoint +"0" +i;
					else
						mySpawnPointKey = mySpwanPoint+  i;
					changemySPByID(int.Parse(mySpawnPointKey),true);
				}
				HaveWave2SpawnPoint = false;
				canActiveOtherSp= false;
				return false;
			}
			break;
			case 5:

			// Keeps the room digit in its own field because ChangeRoomPropsById below rewrites
			// mySpwanPoint.
			mystage6Sp = mySpwanPoint;
			for(int i =31;i<41;i++){
				string mySpawnPointKey;
				if(i<10)
					mySpawnPointKey = mystage6Sp +"0" +i;
				else
					mySpawnPointKey = mystage6Sp+  i;
				SpawnPoint spt =SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(mySpawnPointKey));
				if(spt.myEnemyList.Count>0)
					return false;
			
			}
			// With points 31-40 empty and a wave pending, this shows prop slot 6 of the current
			// room and then activates points 34-40 with a 20-second wait.
			if (HaveWave2SpawnPoint) {
				canActiveOtherSp = true;		
				switch(mystage6Sp){
				case "1":
					ChangeRoomPropsById(true,"A",6);
					break;
				case "2":
					ChangeRoomPropsById(true,"B",6);
					break;
				case "3":
					ChangeRoomPropsById(true,"C",6);
					break;
				}
				canCheckEnemy = false;
			}
			if(canActiveOtherSp){
						checkTime = 20;
						for(int i =34;i<41;i++){
							string mySpawnPointKey = mystage6Sp+i;
							changemySPByID(int.Parse(mySpawnPointKey),true);
						}
						HaveWave2SpawnPoint = false;
						canActiveOtherSp= false;
						canCheckEnemy = true;
						return false;
			}
			break;
		}
		return true;
	}
	/// <summary>
	/// true plays the open animation on every door and false plays the close one; PlayMode.StopAll
	/// stops any door animation still running.
	/// </summary>
	public void ChangeRoomDoor(bool flag){
		for(int i=0;i< door.Length;i++){
			string myAnim = string.Empty;
			if(flag){
				myAnim = "prop031-open";
			}else{
				myAnim ="prop031-close";
			}
			door[i].animation.Play(myAnim,PlayMode.StopAll);
		}	
	}

	/// <summary>
	/// Room must be "A", "B" or "C"; it selects the prop array and also sets mySpwanPoint. Props
	/// are hidden by turning off their renderers and colliders, not by deactivating their objects.
	/// </summary>
	public void ChangeRoomPropsById(bool flag, string Room,int  ID){
		GameObject[] anyobj = new GameObject[7];
		switch (Room) {
		case "A":
			anyobj = PropsRoomA;
			mySpwanPoint = "1";
			break;
		case "B":
			anyobj = PropsRoomB;
			mySpwanPoint = "2";
			break;
		case "C":
			anyobj = PropsRoomC;
			mySpwanPoint = "3";
			break;
		}

		bool haveActive = false;
		// GetComponentsInChildren below skips inactive objects by default, so activating the
		// children first brings their renderers and colliders into the lists.
		for(int i =0;i < anyobj[ID].gameObject.transform.childCount ;i++){

			haveActive = anyobj[ID].gameObject.transform.GetChild(i).gameObject.activeSelf;
			if(!haveActive){
				anyobj[ID].gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
		}

		Renderer[] all = anyobj [ID].GetComponentsInChildren<Renderer> ();
		foreach (Renderer eachRenderer in all) { 
			eachRenderer.enabled = flag; 
		}
		
		Collider[] any = anyobj [ID].GetComponentsInChildren<Collider> ();
		foreach (Collider eachRenderer in any) { 
			eachRenderer.enabled = flag; 
		}
	}
	public void ChangeAllProps(bool flag){
		for (int i=0; i<myMaxPropsById;i++) {
			ChangeRoomPropsById (flag, "A", i);		
			ChangeRoomPropsById (flag, "B", i);		
			ChangeRoomPropsById (flag, "C", i);		
		}
	}
}
