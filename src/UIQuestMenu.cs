/*
 * Runs the quest menu screen: a list of current quests, a list of finished quests, a journal panel
 * for the selected quest with its active events and rewards, and a banner for the active quest.
 * Start loads the textures, initPos computes the scaled layout rects from their sizes, and show
 * rebuilds both lists from QuestManager and repairs the selected and active indices before
 * drawing. Each Draw call first applies touch dragging to the scroll offsets, then draws
 * everything inside the group myInventoryRect, so all rects are group-relative. A first tap on a
 * row selects it for the journal, and a second tap on the same unfinished quest makes it the
 * active quest in QuestManager.
 */
using UnityEngine;
using System.Collections;

public class UIQuestMenu : UIMenu {
	// instance menu	  
	public const int SCROLLMENU_NONE = 0;
	public const int SCROLLMENU_CURRENT = 1;
	public const int SCROLLMENU_FINISH = 2;
	public const int SCROLLMENU_JOURNAL = 3;
	public const int SCROLLMENU_REWARD = 4;
	/// <summary>
	/// Array length for the IDs 0 to 4.
	/// </summary>
	private const int NUM_SCROLLMENU = 5;
	
	// list texture	
	public Texture2D myTex_ListBg;
	private Rect rectListBg;
	
	// Journal texture
	public Texture2D myTex_JournalBg;
	private Rect rectJournalBg;
	private Rect rectTxtJournalTitle;
	private Rect rectTxtJournalDesc;
	private Rect rectTxtJournalEvent;
	private Rect rectTxtJournalCondition;
	
	// finish tab
	private Texture2D myTex_FinishTab;
	private Rect rectFinishTab;
	
	// active quest
	private Texture2D myTex_ActiveTab;
	private Rect rectActiveTab;
	private Rect rectTxtActiveTitle;
    private Rect rectTxtActiveContent;
	
	// current tab
	private Texture2D myTex_CurrentTab;
	private Rect rectCurrentTab;

	// quest item in list
	private Rect[] rectQuestItem = new Rect[NUM_SCROLLMENU];
	private float myCurrentQuestY;
	public Texture2D myTex_QuestItemON;
	public Texture2D myTex_QuestItemOFF;
	private Texture2D myTex_QuestItem;
	/// <summary>
	/// Gap between rows in unscaled units, so the row pitch is 100 + 5 = 105.
	/// </summary>
	private float itemSpace = 5;
	
	// touch quest and scrolling Quest list
	private Vector2[] scrollPosition = new Vector2[NUM_SCROLLMENU];
	/// <summary>
	/// The offset at the start of the current drag, which the drag delta is measured against and
	/// which is updated when the touch ends.
	/// </summary>
	private Vector2[] myScrollPos = new Vector2[NUM_SCROLLMENU];
	private Vector2 touchPoint;
	public int touchMenu = 0; // SCROLLMENU_NONE
	
	// scroll menu
	public UICharStatus MainUIClass;
	private Rect[] rectScrollMenuSize = new Rect[NUM_SCROLLMENU];
	/// <summary>
	/// Viewport rects in group coordinates, used both for BeginScrollView and for deciding which
	/// scroll area a touch began in.
	/// </summary>
	private Rect[] rectTabMenu = new Rect[NUM_SCROLLMENU];			     // rect for touch for grid menu
	private Rect myInventoryRect;
	private Rect rectTest;
    public float _x;
    public float _y;
    public float _w;
    public float _h;

    public int size;
    /// <summary>
    /// Index into whichever list selectMenu names; -1 means nothing is selected, and selectedQuest
    /// is set or cleared together with it.
    /// </summary>
    private int selectedIndex = -1;
    /// <summary>
    /// Always an index into myCurrentList, or -1, because only unfinished quests are ever made
    /// active.
    /// </summary>
    private int ActiveQuestIndex = -1;
    private Quest selectedQuest = null;
    private int selectMenu = SCROLLMENU_NONE;
	private ArrayList myCurrentList = new ArrayList();
	private ArrayList myFinishedList = new ArrayList();
	private Texture2D myTex_activeFrame;
	
	// active quest
	private Quest activeQuest;
	
	// journale content style
	public GUIStyle newStyle = new GUIStyle();
	private GUIStyle defaultStyle;
	
	// pointer
	public Texture2D myTex_Pointer; 
	private Rect rectPointer;
	bool isShowPointer;
	
	// new quest
	public Texture2D myTex_NewQuest;
	private Rect rectNewQuest;
	
	// quest color
	private Color myWhiteColor = new Color (255, 255, 255);
	private Color myGrayColor = Color.gray;
	
	// textur of View/Finish tab
	public Texture2D myTex_ItemBgON;
	public Texture2D myTex_ItemBgOFF;
	private Rect rectRewardView;
	
	
	/// <summary>
	/// Horizontal gap between reward tiles, giving a pitch of 180 for 100-wide tiles.
	/// </summary>
	private float rewardItemSpace = 80;
	
	// icon of mainquest & subquest type
	private Texture2D myTex_mainquestOn;
	private Texture2D myTex_mainquestOff;
	private Texture2D myTex_SubquestOn;
	private Texture2D myTex_SubquestOff;
	
	// Use this for initialization
	void Start () {
		myTex_FinishTab     = Game.getInstance().LoadImage("Quest UI/finish_tab");
		myTex_ActiveTab     = Game.getInstance().LoadImage("Quest UI/active_tab 1");
		myTex_CurrentTab     = Game.getInstance().LoadImage("Quest UI/current_tab");
		myTex_activeFrame = Game.getInstance().LoadImage("Quest UI/quest_tab_active");
		myTex_SubquestOn = Game.getInstance().LoadImage("Quest UI/icon_subquest_on");
		myTex_SubquestOff = Game.getInstance().LoadImage("Quest UI/icon_subquest_off");
		myTex_mainquestOn = Game.getInstance().LoadImage("Quest UI/icon_mainquest_on");
		myTex_mainquestOff = Game.getInstance().LoadImage("Quest UI/icon_mainquest_off");
		
		initPos();
		init();
		show();
	}
	
	/// <summary>
	/// Requires MainUIClass and the public textures to be assigned, since the rects are sized from
	/// them and placed relative to MainUIClass.myMenuRect.
	/// </summary>
	private void initPos(){
		myInventoryRect = MainUIClass.myMenuRect;
		
		rectListBg       = GlobalRes.scaleByPhoneiPad2( new Rect(45,  70, myTex_ListBg.width, myTex_ListBg.height));
		rectJournalBg    = GlobalRes.scaleByPhoneiPad2( new Rect(405, 70, myTex_JournalBg.width, myTex_JournalBg.height));
		rectActiveTab   = GlobalRes.scaleByPhoneiPad2( new Rect(65, 110, myTex_ActiveTab.width, myTex_ActiveTab.height));
		rectTxtActiveTitle    = GlobalRes.scaleByPhone( new Rect(190, 280, 490, 1000));
        rectTxtActiveContent    = GlobalRes.scaleByPhone( new Rect(190, 325, 490, 30));
        rectTabMenu[SCROLLMENU_JOURNAL] = GlobalRes.scaleByPhone( new Rect(910,  400, 1040, 500));
        rectTabMenu[SCROLLMENU_REWARD] = GlobalRes.scaleByPhone( new Rect(925, 1175, 1000, 150));
		rectFinishTab    = GlobalRes.scaleByPhone( new Rect(130,  830, 600, 50));
		rectCurrentTab   = GlobalRes.scaleByPhone( new Rect(130,  450, 600, 50));
		rectTabMenu[SCROLLMENU_CURRENT] = GlobalRes.scaleByPhone( new Rect(105,  515, 600, 320));
		rectTabMenu[SCROLLMENU_FINISH] = GlobalRes.scaleByPhone( new Rect(105,  890, 600, 500));
		rectPointer         = GlobalRes.scaleByPhone( new Rect(5, 0, 80, 85));
		rectNewQuest        = GlobalRes.scaleByPhone( new Rect(5, 0, 75, 75));
		rectTxtJournalTitle = GlobalRes.scaleByPhone( new Rect(910, 340, 1035, 40));
		rectTxtJournalDesc  = GlobalRes.scaleByPhone( new Rect(0, 0, 1035, 360));
		
		for (int i = 0; i < 5; i++){
			rectQuestItem[i]  = GlobalRes.scaleByPhoneiPad2( new Rect(5+32.5f, 0, myTex_QuestItemON.width, myTex_QuestItemON.height));
			myScrollPos[i]    = Vector2.zero;
			scrollPosition[i] = Vector2.zero;
		}
	}
	
	private void resetQuestItemRect(){
		myCurrentQuestY = 0;
    }
    
    /// <summary>
    /// Touch input is handled before any GUI call, so offsets changed by a drag are used in the
    /// same frame.
    /// </summary>
    public override void Draw() {
        rectTest = GlobalRes.scaleByPhone(new Rect(_x, _y, _w, _h));
		
		// With no touch the zero point is still transformed, but touchEvent ignores it because it
		// checks the touch count itself.
		Vector2 touchPointLocation = Vector2.zero;
        if (Input.touches.Length > 0){
			touchPointLocation = Input.touches[0].position;
		}
		touchEvent(transformedPoint(touchPointLocation));
		
		GUI.BeginGroup(myInventoryRect);
		
		GUI.DrawTexture(rectListBg,    myTex_ListBg);
		GUI.DrawTexture(rectJournalBg, myTex_JournalBg);

		// draw description of quest
		if (selectedIndex != -1){
			if (!selectedQuest.isFinished){
				drawText(rectTxtJournalTitle, selectedQuest.myTitle, 40, false, myWhiteColor);
			}
			else {
				drawText(rectTxtJournalTitle, selectedQuest.myTitle, 40, false, myGrayColor);
			}
			drawJournalContent();
			
			// draw reward credit,exp
			Rect myRect = GlobalRes.scaleByPhone( new Rect(972, 1120, 200, 40));
			drawText(myRect, selectedQuest.myRewardCredit.ToString(), 28, false, myWhiteColor);
			myRect = GlobalRes.scaleByPhone( new Rect(1205, 1120, 200, 40));
			// Only the display shows 0 here; the quest keeps its reward experience.
			int rewardExp = selectedQuest.myRewardExp;
			// Stage 0 must be unlocked, the game must be in stage 1 and the quest's condition ID
			// must be 1 for the displayed experience to become 0.
			if( MainCharStat.getInstance().isUnlockStage[0] && Game.getInstance().myGameStage == 1 && selectedQuest.myConditionID == 1){
				rewardExp = 0;
			}
			drawText(myRect, rewardExp.ToString(), 28, false, myWhiteColor);
			
			drawRewardMenu();
			
		}
		
		GUI.DrawTexture(rectActiveTab, myTex_ActiveTab);
		if (ActiveQuestIndex != -1){
			drawText(rectTxtActiveTitle, activeQuest.myTitle, 34, false, myWhiteColor);
            drawText(rectTxtActiveContent, activeQuest.myDescShort, 30, true, myWhiteColor);
		}
		
		// activeQuest is read here with no null check; show always assigns it, from the list or
		// from QuestManager.
		Rect questTypeRect = GlobalRes.scaleByPhone(new Rect(570, 232.1f, 123, 48));
		if (activeQuest.myIsmainQuest){
			GUI.DrawTexture(questTypeRect, myTex_mainquestOn);
		}
		else{
			GUI.DrawTexture(questTypeRect, myTex_SubquestOn);
		}
		
		GUI.DrawTexture(rectFinishTab, myTex_FinishTab);
		GUI.DrawTexture(rectCurrentTab, myTex_CurrentTab);
		
		// draw current list
		GUI.BeginScrollView(rectTabMenu[SCROLLMENU_CURRENT], scrollPosition[SCROLLMENU_CURRENT], rectScrollMenuSize[SCROLLMENU_CURRENT], GUIStyle.none, GUIStyle.none);
        {
            drawCurrentList();
        }
        GUI.EndScrollView();
        
        
        GUI.BeginScrollView(rectTabMenu[SCROLLMENU_FINISH], scrollPosition[SCROLLMENU_FINISH], rectScrollMenuSize[SCROLLMENU_FINISH], GUIStyle.none, GUIStyle.none);
        {
            drawFinishedList();
        }
        GUI.EndScrollView();
        
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Touch positions have their origin at the bottom left and GUI positions at the top left, so y
	/// is flipped against Screen.height and then both axes are shifted by the group origin; for
	/// example, with a screen height of 768, a touch at y=700 and a group at y=50, the result is
	/// 768-700-50=18.
	/// </summary>
	private Vector2 transformedPoint(Vector2 point){
		Vector2 transformedLocation;
		float x = point.x - myInventoryRect.x;
		float y = Screen.height - point.y - myInventoryRect.y;
		transformedLocation = new Vector2(x, y);
		return transformedLocation;
	}

	// use only quest item is ready to scrolling
	private void touchEvent(Vector2 touchPointLocation){
        if (Input.touches.Length > 0){
			if (touchMenu == SCROLLMENU_NONE){
				if (Input.touches[0].phase == TouchPhase.Began){
					for (int i = 0; i < NUM_SCROLLMENU; i++){
						if (i == SCROLLMENU_NONE){
							continue;
						}
						if (rectTabMenu[i].Contains(touchPointLocation)){
							touchPoint = touchPointLocation;
							touchMenu = i;
							Debug.Log("!!!");
							break;
						}
					}
				}
			}
			else if (Input.touches[0].phase == TouchPhase.Ended){
				myScrollPos[touchMenu] = scrollPosition[touchMenu];
				touchMenu = SCROLLMENU_NONE;
			}
			else {
				Vector2 disPoint = touchPointLocation - touchPoint;
				scrollPosition[touchMenu] = myScrollPos[touchMenu] - disPoint;
			}
		}
	}
	
	/// <summary>
	/// Estimates the journal's content height in design units: the description's line count (height
	/// / lineHeight) times one line converted by uiScale, plus padding of 10 + length/2, a divider
	/// of 20 and one row per active event. For example, with uiScale 0.5, lineHeight 18, a text
	/// height of 90, 200 characters and 3 active events: 5 lines of 36 is 180, plus 110, 20 and
	/// 108, which gives 418.
	/// </summary>
	private void drawJournalContent(){
		// extand rect
		float devideHeight = 20;
		GUIStyle gui = UIInterface.getInstance().getFont(myWhiteColor, TextAnchor.UpperLeft, 36);
		float height = gui.CalcHeight(new GUIContent(selectedQuest.myDesc), 1035); 
		
		float totalFlagLength = gui.lineHeight/GlobalRes.uiScale;
		float currentContext = height / gui.lineHeight;
		
		float addHeight = totalFlagLength * currentContext;
		
		rectScrollMenuSize[SCROLLMENU_JOURNAL] = GlobalRes.scaleByPhone( new Rect(0, 0, 1035, addHeight + 10 + selectedQuest.myDesc.Length/2 + devideHeight + selectedQuest.getNumOfActiveEvent() * totalFlagLength));
        
        GUI.BeginScrollView(rectTabMenu[SCROLLMENU_JOURNAL], scrollPosition[SCROLLMENU_JOURNAL], rectScrollMenuSize[SCROLLMENU_JOURNAL], GUIStyle.none, GUIStyle.none);
		{
            // This extra padding grows with the description length, for example 10 + 200/2 = 110
            // for 200 characters. It is added to the label rect and is also included in the
            // scroll content size above.
            addHeight += 10 + selectedQuest.myDesc.Length/2;
            rectTxtJournalDesc = GlobalRes.scaleByPhone(new Rect(0, 0, 1023, addHeight));
            
            if (selectedQuest.isFinished){
				GUI.Label(rectTxtJournalDesc, selectedQuest.myDesc, UIInterface.getInstance().getFont(myGrayColor, TextAnchor.MiddleLeft, 36));	
			}
			else {
				GUI.Label(rectTxtJournalDesc, selectedQuest.myDesc, UIInterface.getInstance().getFont(myWhiteColor, TextAnchor.MiddleLeft, 36));
			}
			
			// draw flags
			float allFlagHeight = addHeight + devideHeight;
			Rect myRect = GlobalRes.scaleByPhone(new Rect(0, allFlagHeight, 1035, totalFlagLength));
			int currentFlag = 0;
			for (int i = 0; i < selectedQuest.myQuestEvents.Count; i++){
				QuestEvent tmpEvent = (QuestEvent) selectedQuest.myQuestEvents[i];
				if (!tmpEvent.isEventActive){
					continue;
				}
				// Events whose description is the literal text "null", or empty, are skipped
				// without consuming a number, so the displayed numbering stays 1, 2, 3 with no
				// gaps.
				if (tmpEvent.myDesc.CompareTo("null") == 0){
					continue;
				}
				if (tmpEvent.myDesc.Length <= 0){
					continue;
				}
				
				if (tmpEvent.isEventFinished){
					drawText(myRect, (currentFlag+1) + ": " + tmpEvent.myDesc, 36, false, myGrayColor);
				}
				else {
					drawText(myRect, (currentFlag+1) + ": " + tmpEvent.myDesc, 36, false, myWhiteColor);
				}
				
				currentFlag++;
				allFlagHeight += totalFlagLength;
				myRect = GlobalRes.scaleByPhone( new Rect(0, allFlagHeight, 1035, totalFlagLength));
			}
		}
        GUI.EndScrollView();
	}
	
	/// <summary>
	/// activeQuest is first reset to QuestManager's current quest, so it holds that quest unless
	/// the second-tap branch replaces it. questType must be CURRENT or FINISH, because tmp is
	/// dereferenced afterwards. A second tap on a finished quest changes nothing, because the
	/// else-if requires an unfinished quest.
	/// </summary>
	private void selectActiveQuest(int index, int questType){
		Quest tmp = null;
		activeQuest = QuestManager.getInstance().myCurrentQuest;
		if (questType == SCROLLMENU_CURRENT){
            tmp = (Quest) myCurrentList[index];
            isShowPointer = true;
		}
		else if (questType == SCROLLMENU_FINISH){
            tmp = (Quest) myFinishedList[index];
            isShowPointer = true;
		}
		else {
			Debug.Log("Quest tmp = null !!");
		}
		// select quest
		if (selectedQuest != tmp){
			selectedQuest = tmp;
			selectedIndex = index;
			if (!tmp.isRead){
				tmp.isRead = true;
			}
			selectMenu = questType;
		}
		else if (!selectedQuest.isFinished){
			// select active quest
			activeQuest = tmp;
			ActiveQuestIndex = index;
			QuestManager.getInstance().forceActiveQuest(activeQuest.myQuestID);
		}
		
		// During the tutorial with touch disabled, choosing at tutorial flag 35 while the active
		// quest is not a main quest advances myUITutorialCourt.
		if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial ){
			if( Game.getInstance().myTutiral.checkTutorialFlag() == 35 && !activeQuest.myIsmainQuest ){
				Game.getInstance().myUITutorialCourt ++;
			}
		}
	}
	
	/// <summary>
	/// Keeps only quests that are both shown and activated, splits them by isFinished and keeps
	/// QuestManager's order; the content heights follow from the counts, for example 4 current
	/// quests give 4 * 105 = 420.
	/// </summary>
	private void updateDisplyList(){
		myFinishedList.Clear();
		myCurrentList.Clear();
		
		for (int i = 0; i < QuestManager.getInstance().myQuestArray.Count; i++){
			Quest tmpQuest = (Quest) QuestManager.getInstance().myQuestArray[i];
			if (tmpQuest.myIsShow && tmpQuest.isActivate){
				if (tmpQuest.isFinished){
					myFinishedList.Add(tmpQuest);
				}
				else {
					myCurrentList.Add(tmpQuest);
				}
			}
		}
		
		rectScrollMenuSize[SCROLLMENU_CURRENT] = GlobalRes.scaleByPhone( new Rect(0, 0, 530, myCurrentList.Count * (100+itemSpace)));
		rectScrollMenuSize[SCROLLMENU_FINISH] = GlobalRes.scaleByPhone( new Rect(0, 0, 530, myFinishedList.Count * (100+itemSpace)));
	}
	
	/// <summary>
	/// Row i sits at y = 105 * i in content coordinates; the pointer and the new-quest marker are
	/// centred vertically on the row rect.
	/// </summary>
	private void drawCurrentList(){
		resetQuestItemRect();
		for (int i = 0; i < myCurrentList.Count; i++){
            
			float tmpY = 0 + (100+itemSpace)*i;
			rectQuestItem[SCROLLMENU_CURRENT] = GlobalRes.scaleByPhone( new Rect(70, tmpY, 530, 100));
			drawQuestItem(rectQuestItem[SCROLLMENU_CURRENT], SCROLLMENU_CURRENT , i);
			
			// selectMenu is checked because selectedIndex alone does not say which list it refers
			// to.
			if (selectedIndex == i && isShowPointer && selectMenu == SCROLLMENU_CURRENT){
				rectPointer.y = rectQuestItem[selectMenu].y + rectQuestItem[selectMenu].height/2 - rectPointer.height/2;
				GUI.DrawTexture(rectPointer, myTex_Pointer);
			}
			
			Quest q = (Quest) myCurrentList[i];
			if (!q.isRead){
				rectNewQuest.y = rectQuestItem[SCROLLMENU_CURRENT].y + rectQuestItem[SCROLLMENU_CURRENT].height/2 - rectNewQuest.height/2;
				GUI.DrawTexture(rectNewQuest, myTex_NewQuest);
			}
			
			Rect questTypeRect = GlobalRes.scaleByPhone(new Rect(456.1f, 102*i, 123, 48));
			
			if (q.myIsmainQuest){
				GUI.DrawTexture(questTypeRect, myTex_mainquestOn);
			}
			else{
				GUI.DrawTexture(questTypeRect, myTex_SubquestOn);
			}
		}
	}
	
	/// <summary>
	/// Draws the row background, an invisible button over the whole row and the title. In the
	/// current list the active row uses the active frame; finished rows use the OFF texture and
	/// gray text.
	/// </summary>
	private void drawQuestItem(Rect myRect, int questType, int index){
		
		Quest tmp = null;
		if (questType == SCROLLMENU_CURRENT){
            tmp = (Quest) myCurrentList[index];
		}
		else if (questType == SCROLLMENU_FINISH){
            tmp = (Quest) myFinishedList[index];
		}
		else {
			Debug.Log("Quest tmp = null !!");
		}
		
		if (!tmp.myIsShow){
			return;
		}
		
		Texture2D tex = null;
		Color color = new Color(0, 0, 0);
		
		if (questType == SCROLLMENU_CURRENT){
			if (ActiveQuestIndex == index){
				tex = myTex_activeFrame;
			}
			else {
				tex = myTex_QuestItemON;
			}
			color = myWhiteColor;
		}
		else if (questType == SCROLLMENU_FINISH){
			tex = myTex_QuestItemOFF;
			color = myGrayColor;
		}
		else {
			Debug.Log("tex = null !!");
		}
		
		GUI.DrawTexture(myRect, tex);
		if (GUI.Button(myRect, string.Empty, GUIStyle.none)){
			// During the tutorial with touch disabled, taps are ignored until the tutorial flag
			// reaches 35.
			if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial ){
				if( Game.getInstance().myTutiral.checkTutorialFlag() < 35)
					return;
			}
			
			selectActiveQuest(index, questType);
			SoundManager.getInstance().playSound("UI_07");
		}
		
		// The title is inset 5% on each side and starts 40% down the row with 35% of its height;
		// for a 530x100 row that is x+26.5, y+40, 477 wide and 35 tall.
		Rect myQuestRect = new Rect(myRect.x + myRect.width * 0.05f, myRect.y + myRect.height*0.4f, 
									myRect.width*0.9f, myRect.height*0.35f);
		drawText(myQuestRect, tmp.myTitle, 34, false, color);
	}
	
	private void drawFinishedList(){
		resetQuestItemRect();
		for (int i = 0; i < myFinishedList.Count; i++){
			float tmpY = 0 + (100+itemSpace)*i;
			rectQuestItem[SCROLLMENU_FINISH] = GlobalRes.scaleByPhone( new Rect(70, tmpY, 530, 100));
			
			// Here the pointer is drawn before the row, unlike in the current list, so the row
			// texture is drawn over it.
			if (selectedIndex == i && isShowPointer && selectMenu == SCROLLMENU_FINISH){
				rectPointer.y = rectQuestItem[selectMenu].y + rectQuestItem[selectMenu].height/2 - rectPointer.height/2;
				GUI.DrawTexture(rectPointer, myTex_Pointer);
			}
			
			drawQuestItem(rectQuestItem[SCROLLMENU_FINISH], SCROLLMENU_FINISH , i);
			
			Quest q = (Quest) myFinishedList[i];
			Rect questTypeRect = GlobalRes.scaleByPhone(new Rect(456.1f, 102*i, 123, 48));
			
			if (q.myIsmainQuest){
				GUI.DrawTexture(questTypeRect, myTex_mainquestOff);
			}
			else{
				GUI.DrawTexture(questTypeRect, myTex_SubquestOff);
			}
		}
	}
	
	/// <summary>
	/// Every plain text call goes through here with an upper-left anchor; only the size, wrapping
	/// and colour change.
	/// </summary>
	private void drawText(Rect rect, string text, int fontSize, bool isWrap, Color color){
		GUIStyle gui = UIInterface.getInstance().getfontSytle(fontSize, isWrap, color , TextAnchor.UpperLeft);
		GUI.Label(rect, text, gui);
	}
	
	/// <summary>
	/// The lists are rebuilt before any index is used, because the selected and active indices
	/// point into them. A finished selection is cleared. A finished active quest falls back to the
	/// first current quest, or to none when myCurrentList is empty. The touch state is
	/// reset so a drag cannot carry over from when the menu was hidden.
	/// </summary>
	public override void show() {
       updateDisplyList();
		// With no selection and an empty current list, the selection fields are cleared.
		if (selectedIndex == -1){
			if (myCurrentList.Count <= 0 ){
				selectedQuest = null;
				isShowPointer = false;
				selectedIndex = -1;
			}
		}
		else if (selectedQuest.isFinished){
			selectedQuest = null;
			isShowPointer = false;
			selectedIndex = -1;
		}
		
		if (ActiveQuestIndex != -1){
			if (activeQuest.isFinished && myCurrentList.Count > 0){
                activeQuest = (Quest) myCurrentList[0];
                ActiveQuestIndex = 0;
			}
			else if (activeQuest.isFinished){
				ActiveQuestIndex = -1;
			}
			else {
				// The rebuilt list may have shifted positions, so the active quest is looked up
				// again; IndexOf returns -1 if it is no longer listed.
				ActiveQuestIndex = myCurrentList.IndexOf(activeQuest);
			}
		}
		else if (myCurrentList.Count > 0){
			ActiveQuestIndex = 0;
			activeQuest = (Quest) myCurrentList[0];
			selectMenu = SCROLLMENU_CURRENT;
		}
		
		touchPoint = Vector2.zero;
		touchMenu = SCROLLMENU_NONE;	
		
		// This is called only when ActiveQuestIndex points into myCurrentList; otherwise the
		// active quest is taken from QuestManager.
		if (ActiveQuestIndex != -1){
			// If the selected quest differs from the active one, this call makes the active quest
			// the journal's selection; if it is already selected, the call forces it active in
			// QuestManager again.
			selectActiveQuest(ActiveQuestIndex, SCROLLMENU_CURRENT);
		}
		else {
			activeQuest = QuestManager.getInstance().myCurrentQuest;
		}
        base.show();
    }
	
	public override void hide() {
		GUIStyle gui = UIInterface.getInstance().getFont(new Color(255, 255, 255), TextAnchor.UpperLeft, 24);
		gui.wordWrap = true;
		gui.clipping = TextClipping.Overflow;
		
        base.hide();  
    }
	
	
	/// <summary>
	/// Lays the rewards out as a horizontal strip with a pitch of 180, so 3 rewards give a content
	/// width of 540 before scaling; tiles use the ON background while the quest is unfinished.
	/// </summary>
	private void drawRewardMenu(){
		
		int numOfReward = selectedQuest.myRewardItem.Count;
		
		rectScrollMenuSize[SCROLLMENU_REWARD] = GlobalRes.scaleByPhone( new Rect(0, 0, 0 + (rewardItemSpace+100) * numOfReward, 150));
		GUI.BeginScrollView(rectTabMenu[SCROLLMENU_REWARD], scrollPosition[SCROLLMENU_REWARD], rectScrollMenuSize[SCROLLMENU_REWARD], GUIStyle.none, GUIStyle.none);
		{
		for (int i = 0; i < numOfReward; i++){
			QuestRes.RewardItem tmpRes = (QuestRes.RewardItem) selectedQuest.myRewardItem[i];
			float myX = 0 + (rewardItemSpace+100)*i;
			Rect myRect = GlobalRes.scaleByPhone( new Rect(myX, 0, 100, 100));
			drawRewardItem(myRect, tmpRes, !selectedQuest.isFinished);
		}
		}
        GUI.EndScrollView();
	}
	
	/// <summary>
	/// The quantity is anchored to the tile's bottom-right corner. The name is centred on a
	/// zero-size point half a tile across and 1.25 tile heights down, which places it below the
	/// tile.
	/// </summary>
	private void drawRewardItem(Rect rect, QuestRes.RewardItem rItem, bool isON){
		Item item = ItemRes.getInstance().getItemById(rItem.ItemID);
		Texture2D tex = item.getIconTexture();
		if (isON){
			GUI.DrawTexture(rect, myTex_ItemBgON);
		}
		else {
			GUI.DrawTexture(rect, myTex_ItemBgOFF);
		}
			
		GUI.DrawTexture(rect, tex);
		GUI.DrawTexture(rect, tex);
		
		GUIStyle gui = UIInterface.getInstance().getFont(myWhiteColor, TextAnchor.LowerRight, 30);	
		GUI.Label(rect, rItem.quantity.ToString(), gui);
		
		Rect myTxtRect = new Rect(rect.x+rect.width/2, rect.y+rect.height*1.25f, 0, 0);
		gui = UIInterface.getInstance().getFont(myWhiteColor, TextAnchor.MiddleCenter, 20);	
		GUI.Label(myTxtRect, item.myName, gui);
	}
}
