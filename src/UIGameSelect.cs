/*
 * Drives the title-screen flow where the player picks one of three save slots, creates or reviews
 * a character, and starts or resumes play. Start loads slot flags from PreviewLabs.PlayerPrefs,
 * lays out every rect, and selects the most recent save. OnGUI then draws tabs, slots, character
 * info and customisation arrows each frame, routing clicks to selectSave, selectClass, setCustVal,
 * startGame or the delete dialog. Update rotates the preview models on touch drag and polls the
 * on-screen keyboard for name entry. mySelectSave, myVal and mySelectClass are shared across these
 * paths and are mirrored into the MainCharStat singleton.
 */
using UnityEngine;
using System;

public class UIGameSelect : UIMenu
{
    /// <summary>
    /// Indices into the six-entry tab arrays; only indices 3 and above (BTN_GAMECEN + 3 onward)
    /// take part in the sliding tab swap, and BTN_START is the page shown first.
    /// </summary>
    private const int BTN_GAMECEN = 0;
    private const int BTN_CONTROL = 1;
    private const int BTN_RANKING = 2;
    private const int BTN_ACHIEVE = 3;
    private const int BTN_SETTING = 4;
    private const int BTN_START = 5;
    /// <summary>
    /// Indices into myVal, myTex_Cust and the first dimension of myRect_ArrowBtn for hair style,
    /// hair colour and clothing.
    /// </summary>
    private const int CUST_HAIR = 0;
    private const int CUST_COLOR = 1;
    private const int CUST_CLOTH = 2;
    /// <summary>
    /// Texture-pair indices for the off and on appearance of a button.
    /// </summary>
    private const int BTN_OFF = 0;
    private const int BTN_ON = 1;
    /// <summary>
    /// Second index of myRect_ArrowBtn and the value setCustVal reads to decrement (0) or increment
    /// (1) a customisation value.
    /// </summary>
    private const int BTN_NEG = 0;
    private const int BTN_ADD = 1;
    /// <summary>
    /// Class button positions; classes themselves are 1-based IDs, so position = classID - 1.
    /// </summary>
    private const int BTN_PION = 0;
    private const int BTN_SURV = 1;
    /// <summary>
    /// Tab count; NUM_BTN / 3 (= 2) is also reused as the number of classes and preview models.
    /// </summary>
    private const int NUM_BTN = 6;

    #region For Thai Port
    public Texture2D m_textureInvisible;
    public Texture2D m_textureNaked;
    public Texture2D m_textureBadge;
    public Texture2D m_textureWarning;

    /// <summary>
    /// Style whose normal and active backgrounds are swapped every OnGUI pass to match the current
    /// button state from GetGiftizButtonTexture.
    /// </summary>
    private GUIStyle m_StyGiftiz = new GUIStyle();
    private Rect m_RectGiftiz;
    #endregion

    /// <summary>
    /// myRect_btn holds the hit areas the tabs are drawn and clicked at; myBtnIndex,
    /// myBtnTargetIndex and myBtnSpeed hold each tab's current slot, destination slot and signed
    /// slide speed set by swapBtn.
    /// </summary>
    private Rect[] myRect_btnPos = new Rect[NUM_BTN];
    private Rect[] myRect_btn = new Rect[NUM_BTN];
    public Texture2D[] myTex_btn = new Texture2D[NUM_BTN];
    private int[] myBtnTargetIndex = new int[NUM_BTN];
    private int[] myBtnIndex = new int[NUM_BTN];
    private float[] myBtnSpeed = new float[NUM_BTN];
    /// <summary>
    /// Empty-slot textures: [0] unselected, [1] selected.
    /// </summary>
    public Texture2D[] myTex_New = new Texture2D[2];

    /// <summary>
    /// Slot index of the last played save, or MAIN_CHAR_SLOT_COUNT + 1 when none is stored; it
    /// positions the myTex_LastSave marker.
    /// </summary>
    private int myLastSave = 0;
    private Rect myRect_LastSave;
    public Texture2D myTex_LastSave;


    private Rect myRect_btnPosBG;

    public Texture2D myTex_BG;
    private bool OpenMyCharBg = true;
    private Rect myRect_BG;
    /// <summary>
    /// Filled-slot textures: entries 0 to 2 are the unselected look of slots 0 to 2, entries 3 to 5
    /// the selected look, so selectSave reads slot + 3.
    /// </summary>
    public Texture2D[] myTex_Save = new Texture2D[6];
    private Texture2D[] myTex_SaveSlot = new Texture2D[3];
    public Texture2D myTex_DeleteSave;
    /// <summary>
    /// One flag per slot, true when that slot holds a character; loaded from the KEY_CHAR_SLOT keys
    /// and cleared on delete.
    /// </summary>
    public bool[] isSaveHere = new bool[3];
    private Rect[] myRect_SaveSlot = new Rect[3];
    public Texture2D[] myTex_Cust = new Texture2D[3];
    private Rect[] myRect_Cust = new Rect[3];
    private Rect[] myRect_CustNum = new Rect[3];
    public Texture2D[] myTex_NameBox = new Texture2D[2];
    private Texture2D myTex_Name;
    /// <summary>
    /// Class button textures: entries 0 and 1 are the unselected look of classes 1 and 2, entries 2
    /// and 3 the selected look, picked by 2 + (classID - 1).
    /// </summary>
    public Texture2D[] myTex_Class = new Texture2D[4];
    private Texture2D[] myTex_ClassBtn = new Texture2D[2];
    private Rect[] myRect_ClassBtn = new Rect[2];
    private Rect myRect_CharDesc;
    public Texture2D myTex_Desc;
    public Texture2D[] myTex_StartBtn = new Texture2D[2];
    private Texture2D myTex_Start;
    public Texture2D myTex_MapSelect;
    private Rect myRect_MapSelect;
    public Texture2D[] myTex_Arrow = new Texture2D[2];
    /// <summary>
    /// Arrow textures and rects indexed [customisation row, BTN_NEG or BTN_ADD].
    /// </summary>
    private Texture2D[,] myTex_ArrowBtn = new Texture2D[3, 2];
    private Rect[,] myRect_ArrowBtn = new Rect[3, 2];


    //Time Bar
    private Rect myRect_Bar;
    private Texture2D myTex_TitleBar;
    /// <summary>
    /// Resting x of the title bar in layout units; OnGUI slides myRect_Bar leftwards until it
    /// reaches this value times uiScale.
    /// </summary>
    private float myDefVal_TagBar = 1940f;
    private float myVal_TagBar = 1940f;

    private Rect myRect_Test;
    public float _x;
    public float _y;
    public float _w;
    public float _h;
    public int size;

    private Rect myMenuRect;
    /// <summary>
    /// Page currently shown; only BTN_SETTING and BTN_START ever become the page, because selectTag
    /// changes it only for tags of 3 and above.
    /// </summary>
    private int mySelectPage = BTN_START;
    private int mySelectClass;
    private bool isDisplayStart = true;
    private bool isCharShow;

    private MainCharStat myCharStat;

    /// <summary>
    /// One preview model per class, indexed classID - 1; a model is shown via SetActive and hidden
    /// or revealed via its renderers.
    /// </summary>
    public UICharacterModel[] myUIChar = new UICharacterModel[NUM_BTN / 3];
    /// <summary>
    /// Current hair, hair colour and cloth indices, each kept in 0..NUM_CUST[i]-1 by setCustVal.
    /// </summary>
    private int[] myVal = new int[3];
    /// <summary>
    /// Selected slot 0 to 2, or -1 when none is selected; many draw paths index isSaveHere with it
    /// only after checking it is not -1.
    /// </summary>
    private int mySelectSave = -1;
    private bool isShowInfo = false;

    private string myDisplayName = "ABC";
    private string myDisplayLevel = "";
    private string myDisplayClass = "";
    private string myDisplayPlayTime = "";
    private string myDisplayAera = "";
    private string myDisplaySaveTime = "";
    private string myDisplaySaveDate = "";

    //For transition effect
    private bool isAnimating = false;
    private float animationSpeed = 200f;

    //For character timer
    private int myPTHr;
    private int myPTMin;
    private int myPTSec;

    public UISetting uiSetMenu;
    public UIStageSelect uiStageSelect;

    //For Orbit character
    private bool isEnalbeRotateModel = false;
    private float orgMousePosX;
    private Rect rectUIModelArea;

    public GUISkin mySkin;

    //Pop-Up Dialog
    public Texture2D myTex_BackScreen;
    public Texture2D myTex_Dialog_Bg;
    public Texture2D myTex_Dialog_Confirm;
    public Texture2D myTex_Cancel;
    public GUIStyle btn;
    private bool isShow = false;
    private Rect rectTestA;
    private String myDialogtxt = "All character data, items and game progress will be lost. Continue to delete save?";

    /// <summary>
    /// Set once a start or map-select click is handled so a second tap in a later frame does
    /// nothing until showMapSelectMenu clears it.
    /// </summary>
    private bool myIsClick;
    private bool myInitFlag = false;

    //For Input text
    private TouchScreenKeyboard myKeyboard;
    /// <summary>
    /// Request raised by a tap on the name label; ProcessKeyControl opens the keyboard during
    /// Update and clears it.
    /// </summary>
    private bool myIsKeyBoardShow = false;

    /// <summary>
    /// Guarded by myInitFlag so the setup runs only once on this component.
    /// </summary>
    void Start()
    {
        if (myInitFlag)
            return;

        myInitFlag = true;

        myIsClick = false;

        // Tab and class are chosen before initPos because initPos sizes the class button rects
        // from the myTex_ClassBtn textures that selectClass fills.
        selectTag(BTN_START, false);

        //select pioneer as default
        selectClass(GlobalRes.CLASS_PIONEER_ID);

        myCharStat = MainCharStat.getInstance();
        for (int i = 0; i < 3; ++i)
        {
            myVal[i] = 0;
        }

        myCharStat.resetDefaultCust();

        // loadSave must precede initPos: it fills myTex_SaveSlot, whose sizes set the slot rects,
        // and myLastSave, which sets the last-save marker's y.
        loadSave();

        Game.getInstance().loadGame();

        initPos();
        init();
        show();
        setCharVisible(false);
        isAnimating = false;
        Time.timeScale = 1.0f;
        Debug.Log(gameObject + " started!");

        //set the default save to the latest save
        if (myLastSave != 4)
        {
            // Selects the last played slot only when it is a real index whose save still exists;
            // otherwise slot 0 is selected, so a slot is always chosen after Start.
            if (isSaveHere[myLastSave])
                selectSave(myLastSave);
            else
                selectSave(0);
        }
        else
        {
            selectSave(0);
        }
        
    }

    /// <summary>
    /// Draws the delete-save confirmation only while isShow is set; Confirm runs confirmdeleteSave
    /// and Cancel just closes, and both clear isShow so OnGUI stops drawing it next pass.
    /// </summary>
    void showDialog(string mytxt, int fontSize)
    {
        if (!isShow) return;

        // Coordinates are laid out on a 2048×1536 canvas and passed through
        // GlobalRes.scaleByPhone; this first rect covers the whole canvas with the dimming
        // backdrop.
        rectTestA = GlobalRes.scaleByPhone(new Rect(0.0f, 0.0f, 2048.0f, 1536.0f));
        GUI.DrawTexture(rectTestA, myTex_BackScreen);

        rectTestA = GlobalRes.scaleByPhone(new Rect((2048 - myTex_Dialog_Bg.width) / 2f, (1536 - myTex_Dialog_Bg.height) / 2f, myTex_Dialog_Bg.width, myTex_Dialog_Bg.height));
        GUI.DrawTexture(rectTestA, myTex_Dialog_Bg);

        rectTestA = GlobalRes.scaleByPhone(new Rect(520.0f, 706.0f, 1000.0f, 70.0f));
        GUIStyle mytempStyle;
        mytempStyle = UIInterface.getInstance().getfontSytle(fontSize, true, new Color(1.0f, 1.0f, 1.0f, 1f), TextAnchor.MiddleCenter);
        string s = mytxt ;
        GUI.Label(rectTestA, s, mytempStyle);

        rectTestA = GlobalRes.scaleByPhone(new Rect(1087.0f, 945.0f, myTex_Dialog_Confirm.width, myTex_Dialog_Confirm.height));
        GUI.DrawTexture(rectTestA, myTex_Dialog_Confirm);

        // Each click also needs AdvertisementManager.canUITouch, so taps are ignored while the
        // advertising layer blocks UI touches.
        if (GUI.Button(rectTestA, "", btn) && (AdvertisementManager.getInstance().canUITouch()))
        {
            confirmdeleteSave();
            isShow = false;
            SoundManager.getInstance().playSound("UI_07");
        }

        rectTestA = GlobalRes.scaleByPhone(new Rect(1310.0f, 945.0f, myTex_Cancel.width, myTex_Cancel.height));
        GUI.DrawTexture(rectTestA, myTex_Cancel);

        if (GUI.Button(rectTestA, "", btn) && (AdvertisementManager.getInstance().canUITouch()))
        {
            isShow = false;
            SoundManager.getInstance().playSound("UI_07");
        }
    }

    /// <summary>
    /// Deletes the selected slot's file, clears its flag and inventory, and removes it from the
    /// recent-slot history, then promotes the most recent remaining slot to selected. Expects
    /// mySelectSave to be a valid slot, which holds because the delete button is drawn only for an
    /// existing selected save.
    /// </summary>
    void confirmdeleteSave()
    {
        PreviewLabs.PlayerPrefs.deleteFileWithPath(mySelectSave);

        // Path -1 switches PlayerPrefs back to the shared store, so the slot flags and history
        // keys below are written there rather than in the deleted slot's file.
        PreviewLabs.PlayerPrefs.myPlayerPrefsPath(-1);
        isSaveHere[mySelectSave] = false;

        //truncate saved values
        PreviewLabs.PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + mySelectSave, false);
        // Records the deleted slot number under a per-slot key alongside clearing its slot flag.
        PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + mySelectSave + "_deleteData", mySelectSave);


        MainCharStat.getInstance().myInventory.deleteItemData();
        

        myTex_Start = myTex_StartBtn[0];


        myTex_SaveSlot[mySelectSave] = myTex_New[0];


        // Clears every history entry, from index MAIN_CHAR_SLOT_COUNT - 1 down to 0, that pointed
        // at the deleted slot, so getNextLastSave cannot pick it again.
        for (int i = GlobalRes.MAIN_CHAR_SLOT_COUNT - 1; i >= 0; i--)
        {
            int tempSlot = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + "myLastSlot_IsThisLastSlot" + i, -1);
            if (tempSlot == mySelectSave)
            {
                PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + "myLastSlot_IsThisLastSlot" + i , -1);
            }

        }
        mySelectSave = -1;
        isShowInfo = false;
        

        // With mySelectSave now -1, getNextLastSave returns the highest-index history entry that
        // is not -1; if none remains, mySelectSave stays -1 and no slot is selected.
        getNextLastSave();

        //find last slot
       if ( mySelectSave != -1 ) {
           PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + "myLastSlot_IsThisLastSlot", mySelectSave);
       }
       // Flush writes the cleared flags and history to storage even when no slot is left to
       // select.
       PreviewLabs.PlayerPrefs.Flush();

       if (mySelectSave != -1)
       {
           myRect_LastSave = GlobalRes.scaleByPhone(new Rect(1652.0f, (905 + mySelectSave * 166), myTex_LastSave.width, myTex_LastSave.height));
           selectSave(mySelectSave);
       }
    }

    /// <summary>
    /// Scans the history keys from the highest index down and takes the first entry that is set and
    /// differs from mySelectSave, storing it in both mySelectSave and myLastSave; if no entry
    /// qualifies, both fields keep their values.
    /// </summary>
    private void getNextLastSave() {

        for (int i = GlobalRes.MAIN_CHAR_SLOT_COUNT - 1; i >= 0; i--)
        {
            int tempSlot = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + "myLastSlot_IsThisLastSlot" + i, -1);
            if (tempSlot != -1)
            {
                if (tempSlot != mySelectSave)
                {
                    mySelectSave = myLastSave = tempSlot;
                    return;
                }
             
            }
        }
    }

    /// <summary>
    /// Reads each slot's existence flag from the shared store and picks the matching slot texture;
    /// the start button starts in its unselected look until selectSave runs.
    /// </summary>
    void loadSave()
    {

        // Path -1 selects the shared store that holds slot flags and the last-slot key rather than
        // any single slot's file.
        PreviewLabs.PlayerPrefs.myPlayerPrefsPath(-1);
        string tStr = GameSave.GetLoadDataType(1, GlobalRes.MYGAMESAVE);

        myTex_Start = myTex_StartBtn[0];
        // When no last slot has been stored, the default is MAIN_CHAR_SLOT_COUNT + 1, which Start and
        // OnGUI compare against 4 to mean "no last save".
        myLastSave = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + "myLastSlot_IsThisLastSlot", GlobalRes.MAIN_CHAR_SLOT_COUNT + 1);

        for (int i = 0; i < 3; ++i)
        {
            isSaveHere[i] = PreviewLabs.PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + i);

            if (isSaveHere[i] == false)
            {
                myTex_SaveSlot[i] = myTex_New[0];
            }
            else
            {
                myTex_SaveSlot[i] = myTex_Save[i];
            }

        }
    }

    /// <summary>
    /// Does nothing unless mySelectSave is 0 to 2, no tab animation runs and no start click has
    /// been handled yet. An empty slot builds a new character and loads scene 1 as a new game; a
    /// filled slot reloads its saved stage.
    /// </summary>
    void startGame()
    {
        if ((mySelectSave >= 0) && (mySelectSave < 3))
        {
            if (isAnimating)
                return;

            if (myIsClick)
                return;

            bool isSaveExist = false;
            if (isSaveHere[mySelectSave] == false)
            {
                Debug.Log("new Game!!");
                myCharStat.resetDropItemData();
                myCharStat.myRemainAttributePoints = 0;

                myCharStat.initNewCharStat(mySelectClass);

                // Newlines from the on-screen keyboard are stripped before the name is compared
                // and stored.
                myDisplayName = myDisplayName.Replace("\n", "");

                // If the name still equals the placeholder, the player never edited it, so the
                // class's entry in GlobalRes.DEFAULT_NAME is used instead.
                if ( myDisplayName.CompareTo("Tap to Edit Name") == 0 )
                {
                    myDisplayName = GlobalRes.DEFAULT_NAME[mySelectClass];
                    myCharStat.myCharName = myDisplayName;
                }
                else
                {
                    myCharStat.myCharName = myDisplayName;
                }
              
                Game.getInstance().startNewGame(mySelectSave);
                Game.getInstance().LoadScene(1, GlobalRes.SCENE_STATUS_NEW);
            }
            else
            {
                Game.getInstance().LoadScene(MainCharStat.getInstance().myCurStageID, GlobalRes.SCENE_STATUS_LOADSAVE);
            }

            // Set after either branch so later start taps are ignored while the scene loads.
            myIsClick = true;

            turnOffScreen();
        }
    }

    /// <summary>
    /// Hides the background, preview models and this menu before a scene change.
    /// </summary>
    private void turnOffScreen()
    {
        OpenMyCharBg = false;
        setCharVisible(false);
        hide();
    }

    /// <summary>
    /// Hands the selected slot to uiStageSelect and lets it draw; OnGUI then draws only the stage
    /// selector until its isAbleToDraw is cleared.
    /// </summary>
    private void showMapSelectMenu()
    {
        OpenMyCharBg = false;
        uiStageSelect.show();
        uiStageSelect.isAbleToDraw = true;
        setCharVisible(false);
        uiStageSelect.mySelectSave = mySelectSave;
        // Resets the click guard that drawSaveSlot set just before calling this, so the start and
        // map buttons respond again once the stage selector closes.
        myIsClick = false;
    }

    /// <summary>
    /// Makes saveSlot the active slot, points PlayerPrefs at its file and fills the info panel. A
    /// filled slot loads its stats and builds the display strings; an empty slot resets quest,
    /// position and inventory data and prepares a new pioneer with the current customisation
    /// values. Ignored while a tab animation runs.
    /// </summary>
    void selectSave(int saveSlot)
    {
        if (isAnimating)
            return;

        for (int i = 0; i < 3; ++i)
        {
            if (isSaveHere[i] == false)
            {
                myTex_SaveSlot[i] = myTex_New[0];
            }
            else
            {
                myTex_SaveSlot[i] = myTex_Save[i];
            }
        }
        

        // Resets all slot textures to their unselected look first so only the newly chosen slot is
        // highlighted below.
        Game.getInstance().myUITutorialCourt = 0;



        // From here on PlayerPrefs reads and writes go to this slot's file, which loadIndex and
        // loadCharStatsData depend on.
        PreviewLabs.PlayerPrefs.myPlayerPrefsPath(saveSlot);

        myTex_Start = myTex_StartBtn[1];
        // The start button turns to its active look because a valid slot is now selected.
        MainCharStat.getInstance().myCurrentSaveSlot = mySelectSave = saveSlot;



        if (isSaveHere[mySelectSave])
        {
            // Inventory is cleared and stats are reinitialised before loading so no data from the
            // previously selected slot stays behind.
            MainCharStat.getInstance().myInventory.deleteItemData();
            MainCharStat.getInstance().initNewCharStat(mySelectClass);

            //Load Data from Save
            MainCharStat.getInstance().loadIndex(mySelectSave);
            MainCharStat.getInstance().loadCharStatsData(mySelectSave, true);



            ClassRes.ClassInfo classInfo = ClassRes.getInstance().getClassInfoByID(MainCharStat.getInstance().myClassID);
            // Entry slot + 3 is the selected look of a filled slot, e.g. slot 1 uses
            // myTex_Save[4].
            myTex_SaveSlot[mySelectSave] = myTex_Save[mySelectSave + 3];

            float playtime = MainCharStat.getInstance().myPlayTime;

            // Play time is in seconds: 3725 gives 1 hour, (3725 - 3600) / 60 = 2 minutes and 125 %
            // 60 = 5 seconds, shown as 001:02:05.
            myPTHr = (int)((float)playtime / 60.0f/ 60.0f);
            myPTMin = (int)((float)(playtime - myPTHr * 60 * 60) / 60.0f);
            myPTSec = (int)((float)(playtime - myPTHr*60*60) % 60.0f);

            myDisplayPlayTime = String.Format("{0:000}:{1:00}:{2:00}", myPTHr, myPTMin, myPTSec);


            System.DateTime tempTime = MainCharStat.getInstance().saveTime;
            // Save date is shown day/month/year and save time as hours:minutes.
            myDisplaySaveDate = String.Format("{0:00}/{1:00}/{2:0000}", tempTime.Day, tempTime.Month, tempTime.Year);
            myDisplaySaveTime = String.Format("{0:00}:{1:00}", tempTime.Hour, tempTime.Minute);

            myDisplayLevel = String.Format("{0:00}", MainCharStat.getInstance().myLevel);
            myDisplayClass = classInfo.myClassName;

            StageRes.Stage_INFO stageInfo = StageRes.getInstance().getStageInfo(MainCharStat.getInstance().myCurStageID);

            myDisplayAera = stageInfo.myName;


            //Enable Character View
            int tClassID = MainCharStat.getInstance().myClassID;
            // Activates only the model of the saved class (classID - 1) and hides the other; every
            // model is still built from the current customisation and equipment list.
            for (int i = 0; i < NUM_BTN / 3; ++i)
            {
                if ((tClassID - 1) == i)
                {
                    myUIChar[i].gameObject.SetActive(true);

                    // The inventory's weapon-type flag selects which model builder, init2 or
                    // init3, dresses the active model.
                    if ( MainCharStat.getInstance().myInventory.myWeaponType )
                        myUIChar[i].init2(myVal[0], myVal[1], myVal[2], MainCharStat.getInstance().getEqList());
                    else
                        myUIChar[i].init3(myVal[0], myVal[1], myVal[2], MainCharStat.getInstance().getEqList());
                }
                else
                {
                    myUIChar[i].init2(myVal[0], myVal[1], myVal[2], MainCharStat.getInstance().getEqList());
                    myUIChar[i].gameObject.SetActive(false);
                }
            }

            
            // Hair is refreshed after the models are built so the loaded hair index is applied to
            // the visible model.
            myUIChar[tClassID - 1].refleshHair();
            MainCharStat.getInstance().refleshAllCust();

            myDisplayName = MainCharStat.getInstance().myCharName;


        }
        else
        {
            // New character path: the current customisation values become the defaults for the new
            // stats.
            Debug.Log("New Char");

            MainCharStat.getInstance().myHairColorIndex = myVal[1];
            MainCharStat.getInstance().myClothIndex = myVal[2];

            MainCharStat.getInstance().resetDetailmessage();
            MainCharStat.getInstance().myInventory.deleteItemData();

            Game.getInstance().CharPosX = 0.0f;
            Game.getInstance().CharPosY = 0.0f;
            Game.getInstance().CharPosZ = 0.0f;
            for (int i = 0; i < GlobalRes.MAX_QUEST; ++i)
            {
                MainCharStat.getInstance().myQuestFinish[i] = false;
                MainCharStat.getInstance().myEventStartPoint[i] = 0;
            }

            // A new slot always starts with the pioneer class selected, which also resets the name
            // to the placeholder.
            selectClass(GlobalRes.CLASS_PIONEER_ID);
            MainCharStat.getInstance().myQuestStartPoint = 0;
            MainCharStat.getInstance().initNewCharStat(mySelectClass);

            //set default cust
            MainCharStat.getInstance().myHairIndex = myVal[0];

            ClassRes.ClassInfo classInfo = ClassRes.getInstance().getClassInfoByID(mySelectClass);

            // myTex_New[1] is the selected look of an empty slot.
            myTex_SaveSlot[mySelectSave] = myTex_New[1];

            for (int i = 0; i < NUM_BTN / 3; ++i)
            {
                myUIChar[i].init2(myVal[0], myVal[1], myVal[2], MainCharStat.getInstance().getEqList());
            }

            MainCharStat.getInstance().refleshAllCust();
            myDisplayName = "Tap to Edit Name";

            
        }
        setCharVisible(true);

        isShowInfo = true;
    }

    /// <summary>
    /// Steps one customisation value down (BTN_NEG) or up (BTN_ADD) with wrap-around, then pushes
    /// it to MainCharStat and the preview. Ignored while a tab animation runs.
    /// </summary>
    void setCustVal(int valID, int val)
    {
        if (isAnimating)
            return;

        if (val == BTN_NEG)
        {
            myVal[valID]--;
        }
        else if (val == BTN_ADD)
        {
            myVal[valID]++;
        }

        // Wraps at both ends: with NUM_CUST[valID] = 5, decrementing 0 gives -1 and becomes 4, and
        // incrementing 4 gives 5 and becomes 0.
        if (myVal[valID] < 0)
        {
            myVal[valID] = GlobalRes.NUM_CUST[valID] - 1;
        }

        if (myVal[valID] >= GlobalRes.NUM_CUST[valID])
        {
            myVal[valID] = 0;
        }

        // Only hair needs an explicit refleshHair on the model of the selected class; colour and
        // cloth go through MainCharStat setters.
        if (valID == CUST_HAIR)
        {
            MainCharStat.getInstance().myHairIndex = myVal[0];
            myUIChar[mySelectClass - 1].refleshHair();
        }
        else if (valID == CUST_COLOR)
        {
            MainCharStat.getInstance().setHairColor(myVal[1]);
        }
        else if (valID == CUST_CLOTH)
        {
            MainCharStat.getInstance().setCloth(myVal[2]);
        }
    }

    /// <summary>
    /// Sets a tab's destination slot and a slide speed of (current - target) × -animationSpeed,
    /// e.g. from 5 to 4 gives -200. Tab indices or targets below 3 are ignored, so only the
    /// right-hand tab group moves.
    /// </summary>
    private void swapBtn(int tagID, int targetID)
    {
        if (tagID < 3 || targetID < 3)
            return;

        myBtnTargetIndex[tagID] = targetID;
        myBtnSpeed[tagID] = (myBtnIndex[tagID] - targetID) * -animationSpeed;
    }

    /// <summary>
    /// Plans the slide of every tab for a page change: leaving START pushes it to the SETTING slot
    /// and shifts the others down one, returning to START sends each tab back to its own slot, and
    /// any other change moves the old page to slot 3. The chosen tab always moves to the START
    /// slot.
    /// </summary>
    private void playTagSwap(int tagID, bool isAnimation)
    {
        if (tagID == mySelectPage)
            return;

        isAnimating = isAnimation;
        if (mySelectPage == BTN_START)
        {
            swapBtn(BTN_START, BTN_SETTING);
            for (int i = BTN_GAMECEN + 3; i < NUM_BTN; ++i)
            {
                if (i != BTN_START && i != tagID)
                    if ((i - 1) >= 3)
                        swapBtn(i, i - 1);
            }
        }
        else if (tagID == BTN_START)
        {
            for (int i = BTN_GAMECEN + 3; i < NUM_BTN; ++i)
            {
                if (i != BTN_START)
                    swapBtn(i, i);
            }
        }
        else
        {
            swapBtn(mySelectPage, BTN_GAMECEN + 3);
        }

        swapBtn(tagID, BTN_START);

        // Moves the title bar off the right edge so OnGUI slides it back in to myDefVal_TagBar.
        myRect_Bar.x = 2048f * GlobalRes.uiScale;
    }

    /// <summary>
    /// Handles a tab tap: tags 3 and above change the page and ad layout, BTN_CONTROL opens the
    /// more-apps screen without changing page. Ignored while a tab animation runs.
    /// </summary>
    private void selectTag(int tagID, bool isAnimation)
    {
        if (isAnimating)
            return;

        // Only tags of 3 and above animate and become the page; a tap on BTN_CONTROL leaves
        // mySelectPage unchanged.
        if (tagID >= BTN_GAMECEN + 3)
        {
            playTagSwap(tagID, isAnimation);

            mySelectPage = tagID;
        }

        // The settings page hides the exit option of uiSetMenu and shows the banner; the start
        // page shows house and dialog ads and hides the banner.
        if (tagID == BTN_SETTING)
        {
            isDisplayStart = false;

            uiSetMenu.isShowExit = false;

            AdvertisementManager.getInstance().setShowHouseAds(false);
            AdvertisementManager.getInstance().setShowDialogAds(false);
            AdvertisementManager.getInstance().setShowIconAds(true);
            AdvertisementManager.getInstance().setShowBanner(true);
        }
        else if (tagID == BTN_START)
        {
            isDisplayStart = true;

            AdvertisementManager.getInstance().setShowHouseAds(true);
            AdvertisementManager.getInstance().setShowDialogAds(true);
            AdvertisementManager.getInstance().setShowIconAds(true);
            AdvertisementManager.getInstance().setShowBanner(false);
        }
        else if (tagID == BTN_CONTROL)
        {
            moreAppEvent();
        }

        OpenMyCharBg = isDisplayStart;



        // Preview models are shown on the start page only once a slot is selected.
        if (mySelectSave != -1)
            setCharVisible(isDisplayStart);
    }

    private void moreAppEvent()
    {
        AdvertisementManager.getInstance().ShowMoreApp();
    }

    /// <summary>
    /// Toggles every renderer under both preview models rather than their active state, so the
    /// active model chosen by selectClass or selectSave is kept while hidden.
    /// </summary>
    void setCharVisible(bool flag)
    {
        isCharShow = flag;
        for (int i = 0; i < NUM_BTN / 3; ++i)
        {
            Renderer[] s = myUIChar[i].gameObject.GetComponentsInChildren<Renderer>();

            foreach (Renderer r in s)
            {
                r.enabled = flag;
            }

            if (flag)
                myUIChar[i].refleshHair();
        }
    }

    /// <summary>
    /// Selects a 1-based class: all class buttons go back to their unselected look and all models
    /// are deactivated, then the chosen one is highlighted and activated, e.g. classID 2 highlights
    /// myTex_Class[3] and activates myUIChar[1]. The name is reset to the placeholder.
    /// </summary>
    void selectClass(int classID)
    {
        if (isAnimating)
            return;

        mySelectClass = classID;

        for (int i = 0; i < NUM_BTN / 3; ++i)
        {
            myTex_ClassBtn[i] = myTex_Class[i];
            myUIChar[i].gameObject.SetActive(false);
        }

        myTex_ClassBtn[mySelectClass - 1] = myTex_Class[2 + (mySelectClass - 1)];
        myUIChar[mySelectClass - 1].gameObject.SetActive(true);

        setCharVisible(true);

        myDisplayName = "Tap to Edit Name";
    }

    /// <summary>
    /// Computes every rect once from layout coordinates and texture sizes, so the textures it reads
    /// must be assigned before it runs.
    /// </summary>
    void initPos()
    {
        myMenuRect = UIInterface.getInstance().myMenuRect;

        for (int i = 0; i < NUM_BTN / 3; ++i)
        {

            // Left tabs 0 and 1 sit side by side at x = 30 + (width + 15) × i.
            myRect_btnPos[i] = myRect_btn[i] = GlobalRes.scaleByPhone(new Rect(30 + (myTex_btn[i].width + 15) * i, 50f, myTex_btn[i].width, myTex_btn[i].height));
            myBtnIndex[i] = myBtnTargetIndex[i] = i;
            myBtnSpeed[i] = 0.0f;

        }

        // Right tabs 5 and 4 take their size from the BTN_CONTROL texture, 30 units narrower, at x
        // = 890 + width × i.
        for (int i = BTN_GAMECEN + 5; i >= BTN_SETTING; --i)
        {
            myRect_btn[i] = GlobalRes.scaleByPhone(new Rect(890 + (myTex_btn[BTN_CONTROL].width) * i, 50f, (myTex_btn[BTN_CONTROL].width - 30), myTex_btn[BTN_CONTROL].height));
            myBtnIndex[i] = myBtnTargetIndex[i] = i;
            myBtnSpeed[i] = 0.0f;
        }

        myRect_btnPosBG = GlobalRes.scaleByPhone(new Rect(662f, 55f, 1334, 1374));

        for (int i = 0; i < NUM_BTN / 3; ++i)
        {
            myRect_ClassBtn[i] = GlobalRes.scaleByPhone(new Rect(990f + 450 * i, 710f,
                myTex_ClassBtn[i].width, myTex_ClassBtn[i].height));
        }

        // The background rect is built with scaleByPhoneiPad2 on a 1024×768 canvas, unlike the
        // other rects, and OnGUI uses it as the GUI group origin.
        myRect_BG = GlobalRes.scaleByPhoneiPad2(new Rect(0, 0, 1024, 768), TextAnchor.MiddleCenter);

        for (int i = 0; i < 3; ++i)
        {
            // Slots stack downward from y = 850, each step being the slot texture height plus 30.
            myRect_SaveSlot[i] = GlobalRes.scaleByPhone(new Rect(990f, 850f + (myTex_SaveSlot[i].height + 30) * i,
                myTex_SaveSlot[i].width, myTex_SaveSlot[i].height));


            myRect_Cust[i] = GlobalRes.scaleByPhone(new Rect(550f, 1050 + (80) * i,
                myTex_Cust[i].width, myTex_Cust[i].height));

            myRect_CustNum[i] = GlobalRes.scaleByPhone(new Rect(700f, 1057 + (78) * i,
                70, 70));



            for (int j = 0; j < 2; ++j)
            {
                myRect_ArrowBtn[i, j] = GlobalRes.scaleByPhone(new Rect(632 + (151) * j, 1062 + 77 * i,
                    myTex_Arrow[j].width, myTex_Arrow[j].height));

            }
        }

        // The last-save marker sits beside its slot at y = 905 + 166 × slot; confirmdeleteSave
        // recomputes it when the last slot changes.
        myRect_LastSave = GlobalRes.scaleByPhone(new Rect(1652.0f, (905 + myLastSave * 166), myTex_LastSave.width, myTex_LastSave.height));

        myRect_CharDesc = GlobalRes.scaleByPhone(new Rect(1035f, 435f, 845, 175f));

        rectUIModelArea = GlobalRes.scaleByPhone(new Rect(105f, 230f, 830, 1190f));

        myRect_MapSelect = GlobalRes.scaleByPhone(new Rect(990f, 1340f,
                myTex_MapSelect.width, myTex_MapSelect.height));
    }

    /// <summary>
    /// Draw order matters: the background first, then the stage selector which takes over the
    /// frame, then everything inside the group, then the dialog on top of the group, then the
    /// settings menu outside it. Nothing draws while UIInterface reports loading.
    /// </summary>
    void OnGUI()
    {
        if (UIInterface.getInstance().isLoading())
            return;

        if (OpenMyCharBg)
        {
            GUI.DrawTexture(myRect_BG, myTex_BG);
        }

        // While the stage selector is drawing, only it and the background are drawn and no other
        // buttons can be hit.
        if (uiStageSelect.isAbleToDraw == true)
        {
            uiStageSelect.Draw();
            return;
        }
        else if (!OpenMyCharBg && mySelectSave != -1 && isDisplayStart)
        {
            // On return from the stage selector the background and models, hidden by
            // showMapSelectMenu, are restored once a slot is selected and the start page is shown.
            OpenMyCharBg = true;
            setCharVisible(true);
        }


        // Every rect drawn until EndGroup is relative to the background rect's origin.
        GUI.BeginGroup(myRect_BG);

        // Slides the bar left at 150 units per second until it reaches its scaled resting x.
        if (myRect_Bar.x > (myDefVal_TagBar * GlobalRes.uiScale))
        {
            myRect_Bar.x -= Time.deltaTime * 150;
        }

        // Tabs are drawn on every page; slot, info and customisation controls only on the start
        // page.
        drawBTN();
        if (isDisplayStart)
        {
            if (isShowInfo)
            {
                drawCharInfo();

                if (isSaveHere[mySelectSave] == false)
                    drawClassBTN();
                else
                {
                    // For a filled slot the delete button takes the first class button's place;
                    // tapping it only opens the dialog, and the delete happens on Confirm.
                    GUI.DrawTexture(myRect_ClassBtn[0], myTex_DeleteSave);
                    if ((GUI.Button(myRect_ClassBtn[0], "", GUIStyle.none)) && !isShow && AdvertisementManager.getInstance().canUITouch())  
                    {
                        isShow = true;
                        
                        SoundManager.getInstance().playSound("UI_07");
                        

                    }
             }

            }

            drawSaveSlot();

            if (mySelectSave != -1 && isCharShow && isSaveHere[mySelectSave] == false)
                drawCustBtn();

            // The marker is drawn only when myLastSave is a real slot index (not the stored
            // default) and that slot still holds a save.
            if (myLastSave != 4 && isSaveHere[myLastSave] == true) 
            {
                GUI.DrawTexture(myRect_LastSave,myTex_LastSave);
            }
        }

        // Drawn after the other controls so the dialog covers them; the other buttons also check
        // isShow so they ignore taps while it is open.
        showDialog(myDialogtxt, 64);



        /*Giftiz*/
        m_RectGiftiz = GlobalRes.scaleByPhone(new Rect(430.0f, 35.0f, 170.0f, 170.0f));

        // Background is set on both normal and active states each frame so the button follows the
        // latest button state.
        GUIStyleState styleState = m_StyGiftiz.normal;
        Texture2D background = GetGiftizButtonTexture();
        m_StyGiftiz.active.background = background;
        styleState.background = background;

        if (GUI.Button(m_RectGiftiz, "", m_StyGiftiz))
        {
            GiftizBinding.buttonClicked();
        }
        /*Giftiz*/

        GUI.EndGroup();

        // While the dialog is open the settings menu is not drawn, so it cannot take taps.
        if (isShow)
            return;

        if (!isDisplayStart)
        {
            uiSetMenu.Draw();
        }
    }

    /// <summary>
    /// Draws the info panel for the selected slot: a filled slot shows name, area, save date and
    /// time, level and play time; an empty slot shows an editable name and the selected class's
    /// description.
    /// </summary>
    private void drawCharInfo()
    {

        myRect_Test = GlobalRes.scaleByPhone(new Rect(990, 230, myTex_Desc.width, myTex_Desc.height));
        GUI.DrawTexture(myRect_Test, myTex_Desc);


        // Scales the skin's text field font to the UI scale before assigning the skin.
        mySkin.textField.fontSize = (int)(48.0f  * GlobalRes.uiScale);
        GUI.skin = mySkin;

        GUIStyle drawtext = new GUIStyle();
        drawtext.font = UIInterface.getInstance().myDefaultFont;
        drawtext.normal.textColor = new Color(255, 255, 255);
        drawtext.alignment = TextAnchor.UpperLeft;
        drawtext.fontSize = (int)(48 * GlobalRes.uiScale);
        drawtext.wordWrap = true;
        drawtext.clipping = TextClipping.Overflow;


        // Two text columns: left-aligned labels from x = 1040 and right-aligned labels from x =
        // 1450 using the style from getFont.
        if (isSaveHere[mySelectSave])
        {
            myRect_Test = GlobalRes.scaleByPhone(new Rect(1040f, 270f, 405f, 75f));
            GUI.Label(myRect_Test, myDisplayName, drawtext);

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1040f, 430f, 455f + _x, 75f));
            GUI.Label(myRect_Test, myDisplayAera, drawtext);

            System.DateTime tempTime = MainCharStat.getInstance().saveTime;

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1040f, 475f, 405f, 75f));
            GUI.Label(myRect_Test, myDisplaySaveDate, drawtext);

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1040f, 520f, 405f, 75f));
            GUI.Label(myRect_Test, myDisplaySaveTime, drawtext);

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1450f, 270f, 405f, 75f));
            string str = " Lv. " + myDisplayLevel;
            drawtext = (GUIStyle)UIInterface.getInstance().getFont(new Color(255, 255, 255), TextAnchor.UpperRight, 48);
            GUI.Label(myRect_Test, str, drawtext);

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1450f, 420f, 405f, 75f));
            GUI.Label(myRect_Test, "Play Time", drawtext);

            myRect_Test = GlobalRes.scaleByPhone(new Rect(1450f, 465f, 405f, 75f));
            GUI.Label(myRect_Test, myDisplayPlayTime, drawtext);



            
        }
        else
        {
            // The name label's width grows with the skin's text field font size, and it doubles as
            // the tap area for editing.
            myRect_Test = GlobalRes.scaleByPhone(new Rect(1030, 260, 405f * mySkin.textField.fontSize / 11f, 75f));

			drawtext.fontSize = 20;
            GUI.Label(myRect_Test, myDisplayName, drawtext);

            // Raises the keyboard request only when no keyboard exists or the last one is
            // inactive, so repeated taps do not open a second keyboard.
            if (GUI.Button(myRect_Test, "", GUIStyle.none))
            {
                if (myKeyboard == null)                
                    myIsKeyBoardShow = true;
                else if (myKeyboard.active == false)
                    myIsKeyBoardShow = true;
            }

            ClassRes.ClassInfo classInfo = ClassRes.getInstance().getClassInfoByID(mySelectClass);

            drawtext.fontSize = (int)(40.0f * GlobalRes.uiScale);
            GUI.Label(myRect_CharDesc, classInfo.myClassDesc, drawtext);
        }
    }

    /// <summary>
    /// Draws the BTN_CONTROL tab on the left and the texture of the current page as the right-hand
    /// panel, with invisible hit areas for tabs 5 and 4 over it.
    /// </summary>
    private void drawBTN()
    {
        // The loop runs over indices 0 and 1 but only BTN_CONTROL is drawn and clickable.
        for (int i = BTN_GAMECEN; i < (NUM_BTN / 3); ++i)
        {
            if (i == BTN_CONTROL)
            {
                GUI.DrawTexture(myRect_btn[i], myTex_btn[i]);
                if (!isShow && (GUI.Button(myRect_btn[i], "", UIInterface.getInstance().fontTest)) && AdvertisementManager.getInstance().canUITouch())  
                {
                    selectTag(i, true);
                    SoundManager.getInstance().playSound("UI_07");
                }
            }
        }

        // The right-hand panel shows the texture of the selected page, so one image shows both
        // tabs with the active one highlighted.
        GUI.DrawTexture(myRect_btnPosBG, myTex_btn[mySelectPage]);
        for (int i = BTN_START; i >= BTN_SETTING; --i)
        {
            if (!isShow && (GUI.Button(myRect_btn[i], "" , UIInterface.getInstance().fontTest)) && AdvertisementManager.getInstance().canUITouch())  
            {
                selectTag(i, false);
                SoundManager.getInstance().playSound("UI_07");
            }
        }
    }

    /// <summary>
    /// Shown only for an empty slot; each button selects class i + 1.
    /// </summary>
    private void drawClassBTN()
    {
        for (int i = 0; i < NUM_BTN / 3; ++i)
        {
            GUI.DrawTexture(myRect_ClassBtn[i], myTex_ClassBtn[i]);

            if (!isShow && (GUI.Button(myRect_ClassBtn[i], "", UIInterface.getInstance().fontTest)) && AdvertisementManager.getInstance().canUITouch()) 
            {
                selectClass(i + 1);
                SoundManager.getInstance().playSound("UI_07");
        }
        }
    }

    /// <summary>
    /// Draws the three slot buttons, the start button, and for a filled selected slot the
    /// map-select button.
    /// </summary>
    private void drawSaveSlot()
    {
        for (int i = 0; i < 3; ++i)
        {
            GUI.DrawTexture(myRect_SaveSlot[i], myTex_SaveSlot[i]);

            if (!isShow && (GUI.Button(myRect_SaveSlot[i], "", UIInterface.getInstance().fontTest)) && AdvertisementManager.getInstance().canUITouch()) 
            {
                selectSave(i);
                SoundManager.getInstance().playSound("UI_07");
            }
        }

        // The start button's texture is set by loadSave, selectSave and confirmdeleteSave, so its
        // size is read each frame rather than fixed in initPos.
        myRect_Test = GlobalRes.scaleByPhone(new Rect(1448f, 1340f,
            myTex_Start.width, myTex_Start.height));
        GUI.DrawTexture(myRect_Test, myTex_Start);

        // Ads are hidden after the start tap even when startGame returns without starting, such as
        // when no slot is selected.
        if (!isShow && (GUI.Button(myRect_Test, "", UIInterface.getInstance().fontTest))
                && !UIInterface.getInstance().isLoading() && AdvertisementManager.getInstance().canUITouch())  
        {

            SoundManager.getInstance().playSound("UI_07");
            startGame();
            AdvertisementManager.getInstance().setShowHouseAds(false);
            AdvertisementManager.getInstance().setShowDialogAds(false);
            AdvertisementManager.getInstance().setShowIconAds(false);
            AdvertisementManager.getInstance().setShowBanner(false);
        }

        // Map select is offered only for a filled slot, and myIsClick blocks a second tap before
        // showMapSelectMenu resets it.
        if (mySelectSave != -1 && isSaveHere[mySelectSave] == true)
        {
                    GUI.DrawTexture(myRect_MapSelect, myTex_MapSelect);

                    if (!isShow && (GUI.Button(myRect_MapSelect, "", UIInterface.getInstance().fontTest))
                                && !myIsClick && AdvertisementManager.getInstance().canUITouch())  
                    {

                        myIsClick = true;
                        showMapSelectMenu();
                        SoundManager.getInstance().playSound("UI_07");
                        AdvertisementManager.getInstance().setShowHouseAds(false);
                        AdvertisementManager.getInstance().setShowDialogAds(false);
                        AdvertisementManager.getInstance().setShowIconAds(false);
                        AdvertisementManager.getInstance().setShowBanner(true);
                        AdvertisementManager.getInstance().setBannerTop();
                    }
        }
    }

    /// <summary>
    /// Shows each customisation row with its value as a 1-based number and two arrows that call
    /// setCustVal with BTN_NEG or BTN_ADD.
    /// </summary>
    private void drawCustBtn()
    {
        for (int i = 0; i < 3; ++i)
        {
            GUI.DrawTexture(myRect_Cust[i], myTex_Cust[i]);

            int tMyNumber = myVal[i] + 1;

            // Numbers of 10 or more are shown as 1, e.g. a stored value of 9 gives 10 and is drawn
            // as 1.
            if (tMyNumber >= 10)
            {
                tMyNumber = 1;
            }

            UIInterface.getInstance().drawImageNumber(myRect_CustNum[i], tMyNumber);
            for (int j = 0; j < 2; ++j)
            {
                GUI.DrawTexture(myRect_ArrowBtn[i, j], myTex_Arrow[j]);

                if ((GUI.Button(myRect_ArrowBtn[i, j], "", UIInterface.getInstance().fontTest)) && !isShow && AdvertisementManager.getInstance().canUITouch()) 
                {
                    setCustVal(i, j);
                    SoundManager.getInstance().playSound("UI_07");
                }
            }
        }
    }


    /// <summary>
    /// Turns the first touch into model rotation: a touch that begins inside the model area arms
    /// rotation, move or stationary frames rotate, and end or cancel disarms. Runs only while
    /// models are shown.
    /// </summary>
    void processTouchEvent()
    {
        if (isCharShow == false)
        {
            isEnalbeRotateModel = false;
            return;
        }

        // Without touches rotation is disarmed, so a drag cannot resume after a lift.
        if (Input.touches.Length <= 0)
        {
            isEnalbeRotateModel = false; return;
        }
        
        Touch myTouch = Input.touches[0];

        if (myTouch.phase == TouchPhase.Began)
        {
            touchModelEvent(myTouch.position);
        }
        else if (myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
        {
            // Movement is read from Input.mousePosition rather than the touch position.
            if (isEnalbeRotateModel)
            {
                touchRotModelEvent(Input.mousePosition);
            }
        }
        else if (myTouch.phase == TouchPhase.Ended || myTouch.phase == TouchPhase.Canceled)
        {
            if (isEnalbeRotateModel)
            {
                isEnalbeRotateModel = false;
            }
        }
        
    }
    /// <summary>
    /// Arms rotation and records the starting x when the point lies inside the model area; returns
    /// whether it did.
    /// </summary>
    bool touchModelEvent(Vector2 point)
    {
        // The model area is converted by scaledCharUIRect before the hit test against the touch
        // position.
        if (UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(rectUIModelArea), point))
        {
            isEnalbeRotateModel = true;
            orgMousePosX = point.x;
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// Rotates by half the horizontal movement since the last frame, negated: a 40-unit move to the
    /// right turns the models -20 degrees about Y.
    /// </summary>
    void touchRotModelEvent(Vector2 point)
    {
        float rotMoveDelta = point.x - orgMousePosX;
        
        // Both preview models are turned together, so the hidden one keeps the same facing as the
        // visible one.
        for (int i = 0; i < 2; ++i) myUIChar[i].gameObject.transform.Rotate(0.0f, -rotMoveDelta / 2, 0f);
        orgMousePosX = point.x;
        
    }

    /// <summary>
    /// Touch rotation runs only on the start page; keyboard polling runs on every page so a pending
    /// name entry still completes.
    /// </summary>
    void Update()
    {
        if (isDisplayStart)
        {
            processTouchEvent();
        }

        ProcessKeyControl();
    }

    /// <summary>
    /// Opens a keyboard requested by the name label and, once the player finishes, copies its text
    /// into the display name.
    /// </summary>
    private void ProcessKeyControl()
    {
        if (myIsKeyBoardShow)
        {
            // The keyboard opens with the current display name, which may still be the placeholder
            // text.
            myKeyboard = TouchScreenKeyboard.Open(myDisplayName, TouchScreenKeyboardType.Default);
            myIsKeyBoardShow = false;
        }

        // Check if user is done
        if (myKeyboard != null && myKeyboard.done)
        {
            myDisplayName = myKeyboard.text;

            if (myDisplayName.Length > 0) myDisplayName = myDisplayName.Replace("\n", "");

            // Dropping the finished keyboard lets the next tap on the name open a new one.
            myKeyboard = null;
        }

        
    }

    #region For Thai Port
    /// <summary>
    /// Maps GiftizBinding.giftizButtonState to one of four textures.
    /// </summary>
    Texture2D GetGiftizButtonTexture()
    {
        Texture2D tTexture = null;

        switch (GiftizBinding.giftizButtonState)
        {
        case GiftizBinding.GiftizButtonState.Invisible:
            tTexture = m_textureInvisible;
            break;
        case GiftizBinding.GiftizButtonState.Naked:
            tTexture = m_textureNaked;
            break;
        case GiftizBinding.GiftizButtonState.Badge:
            tTexture = m_textureBadge;
            break;
        case GiftizBinding.GiftizButtonState.Warning:
            tTexture = m_textureWarning;
            break;
        }

        // States without a case return null, which leaves the button style with no background.
        return tTexture;
    }
    #endregion
}
