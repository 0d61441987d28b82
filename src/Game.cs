/*
 * Acts as the game-wide controller. Awake sets it as a singleton, and after init loads saved
 * progress and settings it holds coins, character slots, unlocks, options and the current game
 * status, and routes UI, camera, scene and save calls. Update retries searchCamera until both UI
 * cameras and their components are found. process drives the timers for delayed pauses, tutorial
 * steps, boss camera pans and the combo window. Saving goes through the aliased PlayerPrefs store:
 * myPlayerPrefsPath selects a store before each group of reads or writes, with -1 used for shared
 * data such as coins and settings.
 */
using System;
using System.Collections;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Game : MonoBehaviour
{
    //Const variables
    private const int numOfCam = 2;
    /// <summary>
    /// Values stored in myGameStatus; STATUS_NORMAL (0) is declared further down.
    /// </summary>
    public static int STATUS_PAUSE = 1;
    public static int STATUS_MENU = 2;
    public static int STATUS_GAMEOVER = 3;
    public static int STATUS_GAMECLEAR = 4;
    /// <summary>
    /// Never assigned, so it stays 0; showTutorial passes it to changeToMenu.
    /// </summary>
    private static int UI_INVENTORY;
    private static int UI_QUEST = 2;

    public string myLanguage = string.Empty;
    private string mygametype;
    private string mySettingtype;
    private string myMainCharPosType;

    //Save ALl char Positon;
    public Vector3 myCharPos;
    public float CharPosX;
    public float CharPosY;
    public float CharPosZ;

    public bool myPosSave;

    // Singlton & Gameinstance
    private static Game _instance;
    public bool isCharDie;

    /// <summary>
    /// -1 means no character slot is in use; saveGame skips per-slot work in that case.
    /// </summary>
    public int myUsedCharSlot = -1;
    public int myGameStage;
    public int myCoin;
    /// <summary>
    /// One flag per save slot, set once a character exists in that slot; loadGame and saveGame read
    /// and write them in the shared store.
    /// </summary>
    public bool[] myCharSlot = new bool[GlobalRes.MAIN_CHAR_SLOT_COUNT];
    /// <summary>
    /// Stage reached for each slot, loaded with a default of 1.
    /// </summary>
    public int[] myCharStage = new int[GlobalRes.MAIN_CHAR_SLOT_COUNT];

    public bool myVal_NoticationFlag = true;
    public bool myVal_EnemyHPFlag = true;
    public bool myVal_CombatFlag = true;
    public bool myVal_ShowHelmFlag = true;
    
    /// <summary>
    /// Seconds left before the combo resets; addComboCount refills it and process counts it down.
    /// </summary>
    private float comboTimer;
    private int comboCount;

    private StatusRes myStatusRes = new StatusRes();

    //TestColor
    public bool[,] isColorUnlock = new bool[7,6];
    /// <summary>
    /// Bag 0 is always unlocked; bags 1 to 3 are loaded from the store and raise inventory capacity
    /// in steps of 28.
    /// </summary>
    public bool[] isItemBagUnlick = new bool[4];
    
    public bool needShowNoticeFlag = true;

    //Control Set
    public bool enableTouch = true;
    public bool isNeedSaveFlag = false;
    public bool isInCheckPoint;

    //UI
    public InGamePurchase myInGamePurchase;
    
    //MiniMap
    public UIMiniMap miniMapClass;
    
    //QUEST INFO
    public UIQuestInfo myUIQuestInfo;

    //MAIN MENU
    public UIMainGame myUIMainMenu;

    //APP Purchase
    public UIAppPurchase myUIAppPurchaseInGame;
    public UIAppPurchase myUIAppPurchaseInMenu;
    public bool myIsIAPTouch = true;
    
    //Stage09MiniMap
    public UIStage9MiniMap myUIStage9MiniMap;


    //Game Status.
    public int myGameStatus = 0;
    public static int STATUS_NORMAL = 0;

    public int myCurrentSceneID;
    public int currentShopID;

    public float myVal_MasterVol;
    public float myVal_SFXVol;
    public float myVal_MusicVol;

    public UICharStatus myCharMenu;
    public UICheckPoint UICPoint;

    public UITutorial myTutiral;

    public bool isCheat;

    //Game Status
    public GameObject[] camUI = new GameObject[numOfCam];
    /// <summary>
    /// Set only by searchCamera once the UI is found; setNoticeMessage ignores messages until then.
    /// </summary>
    private bool isInScene;
    private int gameDiff;

    public GameObject TestObj;

    /// <summary>
    /// Seconds until the camera pans back to the character after PanCamToPos moved it elsewhere.
    /// </summary>
    private float myCamCounter;
    /// <summary>
    /// Delay before the boss pan requested through PanCamToPosTimer.
    /// </summary>
    private float myDelayTimer;


    /// <summary>
    /// Delay started by closeMenuCamera before the next tutorial step is checked.
    /// </summary>
    private float myTutDelayTimer;
    
    private GameObject myBoss;
    /// <summary>
    /// True while a boss pan is waiting on myDelayTimer.
    /// </summary>
    private bool mySetCam;
    
    public bool isInTutorial;
    public bool canUpdateTutorialTime;

    public int myUITutorialCourt;
    
    public bool isOpenIAP;

    /// <summary>
    /// Countdown for setPauseGameAfterTime; when it ends, myPausePrepareStatus is copied into
    /// myGameStatus.
    /// </summary>
    private float myPausePrepareTimer;
    private int myPausePrepareStatus;
    
    public bool Stage09ManagerFlag;
    
    public bool myIsShowingTutotrial;

    public int myTargetSceneID;
    public int myLoadSceneStatus;


    //SearchCam
    public bool myCamSearch;

    /// <summary>
    /// Persisted count of ShowInterstitial calls; an ad is requested on every third call.
    /// </summary>
    private int myInterstitialCount;

    private bool isShakeCam  = false;


    ////Game Test
    public bool myGameTestFlag;
    private GameObject GameTestObj;



    private void Awake()
    {
        // Last instance to wake wins; getInstance returns null before any Awake has run.
        _instance = this;
    }
    public static Game getInstance()
    {
        return _instance;
    }
	
	//init after boot
    public void init()
    {
        // Loads shared progress first, then settings, both from the shared store.
        loadGame();
        LoadSettings();

        //load char status xml file
        myStatusRes.init();
        myStatusRes.loadXML();

        isInScene = false;
        gameDiff = GlobalRes.LEVEL_EASY;
        myLanguage = Application.systemLanguage.ToString();
        // Maps the system language to the two folder names used by LoadImage: "jp" or Japanese
        // becomes "ja", and every other language becomes "en".
        if((myLanguage.CompareTo("jp") == 0) || (myLanguage == SystemLanguage.Japanese.ToString()))
        {
            myLanguage = "ja";
        }
        else
        {
            myLanguage = "en";
        }
        myCamCounter = 0;

        Application.targetFrameRate = 30;

        InitSDK();
    }

    private void InitSDK()
    {
        // Restores the interstitial counter so the every-third-call rhythm carries across
        // launches.
        myInterstitialCount = PlayerPrefs.GetInt("KEY_ADS_INTER_COUNT", 0);

        Debug.Log("Start PlayHaven");
        Playhaven.init(GlobalRes.KEY_PlayHavenToken, GlobalRes.KEY_PlayHavenSecret, null);
        Debug.Log("PlayHaven Inited");
        Playhaven.requestAppOpen();
        Debug.Log("End PlayHaven");
    }

    public int getCredit()
    {
        return myCoin;
    }

    public void setGameDiff(int num)
    {
        gameDiff = num;
    }

    public int getGameDiff()
    {
        return gameDiff;
    }

    public Texture2D LoadImage(string img)
    {
        // Builds a localized resource path; for example, img "title" with language "ja" loads
        // "Texture/uiimage/ja/title".
        Texture2D temp = (Texture2D)Resources.Load("Texture/uiimage/" + myLanguage + "/" + img);
        return temp;
    }

    public void searchCamera()
    {
        // Set before the lookups so Update stops retrying; each failed check clears it again, so
        // the search repeats on the next frame.
        this.myCamSearch = true;
        camUI[0] = GameObject.FindGameObjectWithTag("MainCamera");
        myUIMainMenu = camUI[0].GetComponent<UIMainGame>();
        if (!myUIMainMenu)
        {
            myCamSearch = false;
            Debug.Log("myUIMainMenu NOT Found!");
            return;
        }
        camUI[1] = GameObject.FindGameObjectWithTag("ItemMenu");
        UICharStatus temp1 = camUI[1].GetComponent<UICharStatus>();
        if(!temp1)
        {
            myCamSearch = false;
            Debug.Log("UICharStatus NOT Found!");
            return;
        }
        // The menu and both purchase panels are preloaded here, once their cameras are known.
        camUI[1].GetComponent<UICharStatus>().PreLoad();
        myCharMenu = camUI[1].GetComponent<UICharStatus>();
        myUIQuestInfo = camUI[0].GetComponent<UIQuestInfo>();
        UICPoint = camUI[0].GetComponent<UICheckPoint>();
        myTutiral = camUI[0].GetComponent<UITutorial>();
        miniMapClass = camUI[0].GetComponent<UIMiniMap>();
        this.myUIAppPurchaseInGame = camUI[0].GetComponent<UIAppPurchase>();
        this.myUIAppPurchaseInGame.PreLoad();
        myUIAppPurchaseInMenu = camUI[1].GetComponent<UIAppPurchase>();
        myUIAppPurchaseInMenu.PreLoad();

        myUIStage9MiniMap = camUI[0].GetComponent<UIStage9MiniMap>();

        isInScene = true;

        // Stage 9 has its own minimap, which is shown as soon as the UI is found.
        if(myGameStage == 9)
        {
            this.myUIStage9MiniMap.show();
        }
    }

    public void setMainCameraZoom(bool flag)
    {
        MainCamera temp = camUI[0].GetComponent<MainCamera>();
        temp.setZoom(flag);
    }

    /// <summary>
    /// Enables the chosen camera, then disables every other one. Any id other than 0 puts the game
    /// in STATUS_MENU.
    /// </summary>
    public void switchCameraEvent(int camID)
    {
        setEnableCamera(camUI[camID], true);
        for (int i = 0; i < numOfCam; i++)
        {
            if (camID == i)
            {
                continue;
            }
            setEnableCamera(camUI[i], false);
        }

        if (camID == 0)
        {
            myGameStatus = STATUS_NORMAL;
        }
        else
        {
            myGameStatus = STATUS_MENU;
        }
    }

    public void setPauseGame(bool flag)
    {
        if(flag)
        {
            myGameStatus = STATUS_PAUSE;
        }
        else
        {
            myGameStatus = STATUS_NORMAL;
        }
    }

    /// <summary>
    /// Stores the pause state to apply and how long to wait; processGameTimer applies it when the
    /// timer runs out, unless a tutorial overrides it.
    /// </summary>
    public void setPauseGameAfterTime(bool flag, float time)
    {
        if(flag)
        {
            myPausePrepareStatus = STATUS_PAUSE;
        }
        else
        {
            myPausePrepareStatus = STATUS_NORMAL;
        }

        myPausePrepareTimer = time;
    }
    

    public void shakeCamera(int camID)
    {
        MainCamera cam = camUI[camID].GetComponent<MainCamera>();
        cam.shake();
    }

    public void setEnableShakeCam(bool isShake)
    {
        isShakeCam = isShake;
    }

    public bool getISEnableShakeCam()
    {
        return isShakeCam;
    }


    /// <summary>
    /// The pan is deferred; processGameTimer starts it with the lock on once timer seconds have
    /// passed, using the boss's position at that moment.
    /// </summary>
    public void PanCamToPosTimer(GameObject Boss, float timer)
    {
        this.myDelayTimer = timer;

        myBoss = Boss;
        mySetCam = true;
    }

    public void PanCamToPos(Vector3 location, bool enableLockCam)
    {
        MainCamera temp = camUI[0].GetComponent<MainCamera>();
        // Keeps the camera's current height and adds the horizontal offset. For example, a
        // location of (10, 0, 5) and an offset of (0, y, -8) give (10, camY, -3).
        Vector3 camPos = new Vector3(location.x, temp.gameObject.transform.position.y, location.z) + new Vector3(GlobalRes.CAMERA_OFFSET.x, 0, GlobalRes.CAMERA_OFFSET.z);
        temp.pan(camPos, enableLockCam);

        // Panning to the character's own position does not start the return timer, so the return
        // pan in processGameTimer does not trigger yet another one.
        if(location == MainChar.getInstance().gameObject.transform.position)
        {
        }
        else
        {
            // Any other target starts a 1.3 second countdown, after which processGameTimer pans
            // back to the character.
            myCamCounter = 1.3f;
        }
    }

    public void closeMenuCamera()
    {
        this.switchCameraEvent(0);
        // Starts the one-second delay that processGameTimer waits out before checking for tutorial
        // steps 11 and 36.
        myTutDelayTimer = 1.0f;
    }

    /// <summary>
    /// Opens the menu camera on the inventory page, blocks touch input and shows the tutorial
    /// dialog.
    /// </summary>
    public void showTutorial()
    {
        this.switchCameraEvent(1);
        myCharMenu.changeToMenu(Game.UI_INVENTORY);
        UITutorial dialogTut = camUI[1].GetComponent<UITutorial>();
        dialogTut.enabled = true;
        isInTutorial = true;
        enableTouch = false;
        dialogTut.showMyDialog(false);
    }

    public void updateInvAndUpgrade()
    {
        UIInventory temp = camUI[1].GetComponent<UIInventory>();
        temp.itemBagClass.refleshTag();
        temp.uiItemUpgrade.updateIngredients();
    }

    public void moveToShopMenu()
    {
        this.switchCameraEvent(1);
        UIInventory temp = camUI[1].GetComponent<UIInventory>();
        temp.changeToShop();
        temp.setMode(UICharStatus.SHP);
    }

    /// <summary>
    /// Both branches set the enabled state of both cameras: enabling camUI[0] turns the menu camera
    /// off, and enabling camUI[1] turns the main camera off. So switchCameraEvent's disable pass
    /// for the other camera leaves the same final state.
    /// </summary>
    private void setEnableCamera(GameObject cam, bool flag)
    {
        UIMenu[] menus = cam.GetComponents<UIMenu>();
        if (cam == camUI[0])
        {
            for (int i = 0; i < menus.Length; i++)
            {
                if (menus != null)
                {
                    if (flag)
                    {
                        menus[i].show();
                    }
                    else
                    {
                        menus[i].hide();
                    }
                }
            }
            // The main camera is reached through MainCamera.getInstance() here, not through
            // camUI[0].
            MainCamera.getInstance().getCam().enabled = flag;
            camUI[1].camera.enabled = !flag;
        }
        else if (cam == camUI[1])
        {
            UICharStatus temp = cam.GetComponent<UICharStatus>();
            if (temp != null)
            {
                if (flag)
                {
                    temp.show();
                }
                else
                {
                    temp.hide();
                }
                // Hands the menu the current frame time as it is shown or hidden.
                temp.dt = Time.deltaTime;
            }
            MainCamera.getInstance().getCam().enabled = !flag;
            camUI[1].camera.enabled = flag;
        }

    }
	
    public void SaveSettings() {

        // Written to the shared file, where LoadSettings reads them at boot.
        PlayerPrefs.myPlayerPrefsPath(-1);
        // Resolves the key suffix for the settings block; SaveDataType is called after the writes
        // and before Flush.
        this.mySettingtype = GameSave.GetSaveDataType(1, GlobalRes.MYSETTINGSAVE);

        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + "MasterVol" + mySettingtype, myVal_MasterVol);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + "SFXVol" + mySettingtype, myVal_SFXVol);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + "MusicVol" + mySettingtype, myVal_MusicVol);
        PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "NoticationFlag" + mySettingtype, myVal_NoticationFlag);
        PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "EnemyHPFlag" + mySettingtype, myVal_EnemyHPFlag);
        PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "CombatFlag" + mySettingtype, myVal_CombatFlag);
        PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "ShowHelmFlag" + mySettingtype, myVal_ShowHelmFlag);
        GameSave.SaveDataType(1, GlobalRes.MYSETTINGSAVE);
        PlayerPrefs.Flush();
    }

    public void LoadSettings() {
        
        // Missing keys fall back to full volume (1) and all flags on.
        this.mySettingtype = GameSave.GetLoadDataType(1, GlobalRes.MYSETTINGSAVE);

        myVal_MasterVol  = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + "MasterVol" + mySettingtype, 1);
        myVal_SFXVol     = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + "SFXVol" + mySettingtype, 1);
        myVal_MusicVol   = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + "MusicVol" + mySettingtype, 1);

        myVal_NoticationFlag    = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "NoticationFlag" + mySettingtype, true);
        myVal_EnemyHPFlag       = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "EnemyHPFlag" + mySettingtype, true);
        myVal_CombatFlag        = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "CombatFlag" + mySettingtype, true);
        myVal_ShowHelmFlag      = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "ShowHelmFlag" + mySettingtype, true);
    }
    
    /// <summary>
    /// Removes the stored position keys from the slot's store, so loadPosition later reads 0, 0, 0
    /// for that slot.
    /// </summary>
    public void resetSavePosition(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        
        myMainCharPosType = GameSave.GetSaveDataType(slot, GlobalRes.MYMAICHARPOSSAVE);

        PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR +slot+"CharPosX");
        PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR +slot+"CharPosY");
        PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR +slot+"CharPosZ");
        
        GameSave.SaveDataType(slot, GlobalRes.MYMAICHARPOSSAVE);
    }
    
    /// <summary>
    /// Uses the live character's position when one exists, otherwise the last loaded myCharPos. It
    /// then switches back to the shared store.
    /// </summary>
    public void savePosition(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        
        Vector3 ttt = Vector3.zero;
        if(MainChar.getInstance() == null)
        {
            ttt = myCharPos;
        }
        else
        {
            ttt = MainChar.getInstance().gameObject.transform.position;
        }
        
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR +slot+"CharPosX", ttt.x);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR +slot+"CharPosY", ttt.y);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR +slot+"CharPosZ", ttt.z);
        PlayerPrefs.Flush();
        
        Debug.Log ("Save Pos: = "+ttt+" "+GlobalRes.KEY_CHAR +slot+"CharPosZ");
        
        PlayerPrefs.myPlayerPrefsPath(-1);
    }
    
    /// <summary>
    /// Does not select a store first, so it writes to whichever store the last myPlayerPrefsPath
    /// call selected.
    /// </summary>
    public void saveThisPosition(int slot, Vector3 pos)
    {
        
        myMainCharPosType = GameSave.GetSaveDataType(slot, GlobalRes.MYMAICHARPOSSAVE);
        
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "CharPosX", pos.x);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "CharPosY", pos.y);
        PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "CharPosZ", pos.z);
        PlayerPrefs.Flush();
      
        Debug.Log("SAve: " + pos + " " + GlobalRes.KEY_CHAR + slot + "CharPosZ");
    }
    
    /// <summary>
    /// Leaves the slot's store selected after reading. Missing keys give the origin.
    /// </summary>
    public void loadPosition(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        
        CharPosX = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR +slot+"CharPosX", 0f);
        CharPosY = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR +slot+"CharPosY", 0f);
        CharPosZ = PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR +slot+"CharPosZ", 0f);
        myCharPos = new Vector3(CharPosX,CharPosY,CharPosZ);
        Debug.Log (myCharPos+" loaded "+GlobalRes.KEY_CHAR +slot+"CharPosZ");
    }

    public void loadGame()
    {
        PlayerPrefs.myPlayerPrefsPath(-1);

        myCoin = PlayerPrefs.GetInt(GlobalRes.KEY_COIN, 0);
        // Columns 0 and 1 of rows 0 to 5 are unlocked without a read; every other cell is read
        // with a default of false.
        for (int i = 0; i < 7; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                if (j <= 1 && i < 6)
                {
                    isColorUnlock[i, j] = true;
                    continue;
                }

                isColorUnlock[i, j] = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "COLOR_UNLOCK" + i + "_" + j, false);
            }
        }

        for (int i = 0; i < 4; ++i)
        {
            if(i < 1)
            {
                isItemBagUnlick[i] = true;
            }
            else
            {
                isItemBagUnlick[i] = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + "ISITEMBAG_UNLOCK" + i, false);
            }

            // Each unlocked bag overwrites the capacity, so the highest unlocked index wins. For
            // example, bags 0 and 1 give 28 * 2 = 56, and bags 0 and 2 give 84.
            if (isItemBagUnlick[i] == true)
            {
                MainCharStat.getInstance().myInventory.setMaxQuantity(28 * (i + 1));
            }
        }

        for (int i = 0; i < GlobalRes.MAIN_CHAR_SLOT_COUNT; ++i)
        {
            myCharSlot[i]      = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + i, false);
            myCharStage[i]     = PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + i, 1);
        }
    }

    public void saveGame()
    {
        // The active character's own data is saved first, to its slot, before the shared store is
        // selected.
        if (myUsedCharSlot != -1)
        {
            MainCharStat.getInstance().saveData(myUsedCharSlot);
        }
        PlayerPrefs.myPlayerPrefsPath(-1);

        // The slot flags are reloaded from the store, and only the current slot is forced on.
        // In-memory changes to other slots' flags are replaced by the stored ones.
        for (int i = 0; i < GlobalRes.MAIN_CHAR_SLOT_COUNT; ++i)
        {
            myCharSlot[i]     = PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + i, false);
        }

        if (myUsedCharSlot != -1)
        {
            myCharSlot[myUsedCharSlot]  = true;
        }

        // SaveSettings also selects the shared store, so the writes below stay there.
        SaveSettings();
        mygametype = GameSave.GetSaveDataType(1, GlobalRes.MYGAMESAVE);
        if (myUsedCharSlot != -1)
        {
            PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE+"myLastSlot_IsThisLastSlot", myUsedCharSlot);
            // Records the slot in the first of three history keys that is still -1; setting i to 3
            // ends the loop. Once all three are filled, only the main last-slot key changes.
            for(int i=0; i<3; i++)
            {
                int lastslot = PlayerPrefs.GetInt (GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE+"myLastSlot_IsThisLastSlot"+i, -1);
                if(lastslot == -1)
                {
                    PlayerPrefs.SetInt (GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE+"myLastSlot_IsThisLastSlot"+i, myUsedCharSlot);
                    i = 3;
                }
            }
        }

        for (int i = 0; i < 7; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "COLOR_UNLOCK" + i + "_" + j, isColorUnlock[i, j]);
            }
        }

        for (int i = 0; i < 4; ++i)
        {
            PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + "ISITEMBAG_UNLOCK" + i, isItemBagUnlick[i]);

            if (isItemBagUnlick[i] == true)
            {
                MainCharStat.getInstance().myInventory.setMaxQuantity(28 * (i + 1));
            }
        }

        PlayerPrefs.SetInt(GlobalRes.KEY_COIN, myCoin);
        for (int i = 0; i < GlobalRes.MAIN_CHAR_SLOT_COUNT; ++i)
        {
            PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + i, myCharSlot[i]);
            PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_STAGE + i, myCharStage[i]);
        }
        
        // Ad data is saved in the same pass, before the game-save marker is written and the store
        // flushed.
        AdvertisementManager.getInstance().SaveAdsData();
        
        GameSave.SaveDataType(1, GlobalRes.MYGAMESAVE);
        PlayerPrefs.Flush();
    }

    /// <summary>
    /// Marks the slot, saves shared data, then saves the new character into its slot, and refreshes
    /// its hair and customization.
    /// </summary>
    public void createNewChar(int charSlot, int classID)
    {
        MainChar player = new MainChar();
        player.initNewChar(classID);
        myUsedCharSlot = charSlot;
        myCharSlot[charSlot] = true;
        UIInterface.getInstance().showLoading();
        saveGame();
        player.saveData(charSlot);
        player.refleshHair();
        MainCharStat.getInstance().refleshAllCust();
    }

    public void startNewGame(int charSlot) 
    {
        myUsedCharSlot = charSlot;
        myCharSlot[charSlot] = true;
        myGameStage = MainCharStat.getInstance().myCurStageID;
    }

    public void createGameByStageID(int saveID, int stageID, bool isNewGame)
    {
        
        myUsedCharSlot = saveID;
        myGameStage = stageID;
        StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(myGameStage);
        // Scene indices are offset from SCENE_GAME_START by the stage's scene id. For example,
        // mySceneID 1 loads SCENE_GAME_START itself, and 3 loads SCENE_GAME_START + 2.
        SceneManager.getInstance().loadScene(SceneManager.SCENE_GAME_START + info.mySceneID -1);


        if (isNewGame)
        {
            for (int i = 0; i < 7; ++i)
            {
                MainCharStat.getInstance().myInventory.IsLoadedMyEq[i] = true;
            }
        }

        // Restores normal time, since freezeGame, playEndA and GameClear set the time scale to 0.
        Time.timeScale = 1.0f; 

        if (isNewGame)
        {
            MainCharStat.getInstance().resetDropItemData();
            // For a new game, the starting position is saved to the slot before saveGame writes
            // the shared data.
            savePosition(saveID);
            UIInterface.getInstance().showLoading();
            saveGame();
            // Starting on stage 1 resets the tutorial counter.
            if (getInstance().myGameStage == 1)
            {
                MainCharStat.getInstance().tutorialCount = 0;
            }
        }
        MainCharStat.getInstance().resetSecretFlag();
        MainCharStat.getInstance().setCurrentQuestID(1);
    }
    /// <summary>
    /// True only for scene ids 1 to 9 with the test flag set; for example, scene 10 or 0 returns
    /// false.
    /// </summary>
    public bool isGameTestHere()
    {
        if(myCurrentSceneID < 1)
        {
            return false;
        }
        if(myCurrentSceneID > 9)
        {
            return false;
        }
        if(!myGameTestFlag)
        {
            return false;
        }
        return true;
    }
    public void createGame()
    {
        myGameStage = MainCharStat.getInstance().myCurStageID;
        StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(myGameStage);
        SceneManager.getInstance().loadScene(SceneManager.SCENE_GAME_START + info.mySceneID - 1);
        Time.timeScale = 1.0f; 
    }

    public void createGameTest()
    {
        // Any earlier test object is destroyed first, so only one survives scene loads.
        if ((bool)GameTestObj)
        {
            Destroy(GameTestObj);
            GameTestObj = null;
        }

        GameTestObj = loadGameObject("GameObject/Code/GameTest");
        
        Debug.Log("GameTestOBj");
    }

    /// <summary>
    /// The loaded object is named after its resource path and kept across scene loads.
    /// </summary>
    public static GameObject loadGameObject(string objString)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(objString));
        obj.name = objString;
        GameObject.DontDestroyOnLoad(obj);
        return obj;
    }

    public void createCharIntoStage()
    {
        StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(myGameStage);
        // Any existing character is destroyed and its instance cleared before the new prefab is
        // spawned.
        if (MainChar._instance != null)
        {
            Destroy(MainChar.getInstance().gameObject);
            MainChar._instance = null;
        }
        string path = "GameObject/Character/pc-female04";
        // The pioneer class uses the male model; every other class uses the female one.
        if (MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID)
        {
            path = "GameObject/Character/pc-male01";
        }

        GameObject player = (GameObject)Resources.Load(path);
        // The character is placed at the stage start. Its data is then loaded from myUsedCharSlot,
        // so that slot must be set before this call.
        Instantiate(player, info.myStartPos, Quaternion.identity);
        MainCharStat.getInstance().myCurStageID = info.myID;
        MainCharStat.getInstance().unlockStage(info.myID);
        MainChar.getInstance().loadData(myUsedCharSlot);
        MainChar.getInstance().init();
        MainChar.getInstance().refleshHair();
        MainCharStat.getInstance().refleshAllCust();
    }

    /// <summary>
    /// Returns true when the slot's flag is set, that is, when a character has been saved there.
    /// </summary>
    public bool isSlotEmpty(int charSlot)
    {
        return (myCharSlot[charSlot]);
    }
    

    public void process()
    {
        // Timers run before the pause check, so a delayed pause or unpause can still fire while
        // paused. The combo countdown stops during a pause.
        processGameTimer();

        if (myGameStatus == STATUS_PAUSE)
        {
            return;
        }
        if (comboTimer > 0)
        {
            comboTimer -= Time.deltaTime;
            if (comboTimer <= 0)
            {
                resetCombo();
            }
        }
    }
    public void freezeGame()
    {
        Time.timeScale = 0.0f;
        BGMManager.getInstance().Pause();
    }

    public void reumeGame()
    {
        Time.timeScale = 1.0f;
        BGMManager.getInstance().Resume();
    }

    public int getComboCount()
    {
        return comboCount;
    }

    public void addComboCount(int count)
    {
        comboCount += count;
        // The combo count is capped at 999, and a new high is copied into the character's record.
        if (comboCount > 999)
        {
            comboCount = 999;
        }

        if (comboCount > MainChar.getInstance().myCharStat.highCombo)
        {
            MainChar.getInstance().myCharStat.highCombo = comboCount;
        }

        // Combo Maniac level n is applied only when the skill is at exactly that level and the
        // combo reaches threshold n-1. For example, at level 3 with a threshold of 20 at index 2,
        // a combo of 20 sets skillCMLV to 3.
        if (MainChar.getInstance().myCharStat.skillComboManiacLV > 0)
        {
            if (comboCount >= MainChar.getInstance().myCharStat.skillComboManiactimer[4] &&
                MainChar.getInstance().myCharStat.skillComboManiacLV == 5)
            {
                MainChar.getInstance().skillCMLV = 5;
            }
            else if (comboCount >= MainChar.getInstance().myCharStat.skillComboManiactimer[3] &&
                     MainChar.getInstance().myCharStat.skillComboManiacLV == 4)
            {
                MainChar.getInstance().skillCMLV = 4;
            }
            else if (comboCount >= MainChar.getInstance().myCharStat.skillComboManiactimer[2] &&
                     MainChar.getInstance().myCharStat.skillComboManiacLV == 3)
            {
                MainChar.getInstance().skillCMLV = 3;
            }
            else if (comboCount >= MainChar.getInstance().myCharStat.skillComboManiactimer[1] &&
                     MainChar.getInstance().myCharStat.skillComboManiacLV == 2)
            {
                MainChar.getInstance().skillCMLV = 2  ;  
            }
            else if (comboCount >= MainChar.getInstance().myCharStat.skillComboManiactimer[0] &&
                     MainChar.getInstance().myCharStat.skillComboManiacLV == 1)
            {
                MainChar.getInstance().skillCMLV = 1;
            }
        }
        // Each hit refills the combo window, so the combo ends only after COMBO_TIMER seconds pass
        // without a hit.
        comboTimer = GlobalRes.COMBO_TIMER;
        myUIMainMenu.runComboAnimation(true);
    }

    private void resetCombo()
    {
        comboTimer = 0;
        comboCount = 0;
        MainChar.getInstance().skillCMLV = 0;
        myUIMainMenu.hideCombo();
    }

    public void GameOver()
    {
        BGMManager.getInstance().Stop();
        BGMManager.getInstance().Reset();
        myGameStatus = STATUS_GAMEOVER;
        SoundManager.getInstance().PlaySoundEffect("UI_03a", MainChar.getInstance().transform.position);
        myUIMainMenu.runGameOverScreen();
    }

    public void playEndA()
    {
        BGMManager.getInstance().Reset();

        // Marks the slot as finished and saves before the ending scene loads.
        MainCharStat.getInstance().myFinishGameCharSlot[myUsedCharSlot] = true;
        UIInterface.getInstance().showLoading();
        saveGame();
        Debug.Log("End A");
        Time.timeScale = 0f;
        myGameStatus = STATUS_GAMECLEAR;
        SoundManager.getInstance().playSound("UI_09b");
        SceneManager.getInstance().loadScene(SceneManager.SCENE_ENDING_A);
        myGameStatus = STATUS_NORMAL;
    }

    public void GameClear()
    {
        BGMManager.getInstance().Stop();
        BGMManager.getInstance().Reset();

        Debug.Log("GameClear");
        // Stops time, then resets quest progress for entries 0 through myQuestStartPoint
        // inclusive, along with the start point itself.
        Time.timeScale = 0f;
        myGameStatus = STATUS_GAMECLEAR;
        SoundManager.getInstance().PlaySoundEffect("UI_09b", MainChar.getInstance().transform.position);
        myUIMainMenu.runGameClearScreen();
        for (int i = 0; i <= MainCharStat.getInstance().myQuestStartPoint; i++)
        {
            MainCharStat.getInstance().myQuestFinish[i] = false;
            MainCharStat.getInstance().myEventStartPoint[i] = 1;
        }
        MainCharStat.getInstance().myQuestStartPoint = 0;
    }

    public void updateKillRecord(Enemy enemyClass)
    {
        MainCharStat.getInstance().numEnKill++;
        QuestManager.getInstance().updateReqListWhenEnemyDie(enemyClass);
    }

    /// <summary>
    /// Negative amounts are refused, and the total is capped at 999999999.
    /// </summary>
    public void addCredit(int myMoney)
    {
        if (myMoney < 0)
        {
            Debug.Log("Cannot enter negative number");
            return;
        }

        myCoin += myMoney;
        if (myCoin > 999999999)
        {
            myCoin = 999999999;
        }
    }
    public bool useCredit(int myMoney)
    {
        if (myMoney < 0)
        {
            Debug.Log("Cannot enter negative number");
            return false;
        }

        // A purchase larger than the balance is refused and leaves the coins unchanged. For
        // example, 100 coins and a cost of 150 return false.
        if ((myCoin - myMoney) < 0)
        {
            return false;
        }

        myCoin -= myMoney;

        if (myCoin < 0)
        {
            myCoin = 0;
        }

        return true;
    }

    /// <summary>
    /// Stores the option, then applies it to the enemies of every active spawn point.
    /// </summary>
    public void setEnemyHpVisble(bool flag)
    {
        myVal_EnemyHPFlag = flag;

        ArrayList spawnPointList = SpawnPointManager.getInstance().mySpawnPointArray;

        foreach (SpawnPoint sp in spawnPointList)
        {
            if (sp.isActivate)
            {
                ArrayList enemylist = sp.myEnemyList;
                foreach (Enemy en in enemylist)
                {
                    en.setHPBarVisble(flag);
                }
            }
        }
    }

    public void updateHelm()
    {
        MainChar.getInstance().refleshHair();
    }

    /// <summary>
    /// Clears the test init flag and, in a test scene, destroys the character before going to
    /// loading. It also turns every ad type back on, with the banner placed down.
    /// </summary>
    public void backToTitle()
    {
        GameTest.getInstance().myInitFlag = false;
        if(this.isGameTestHere())
        {
            UnityEngine.Object.Destroy(MainChar.getInstance().gameObject);
        }
        UIInterface.getInstance().gotoLoading(0, 0, false);
        myGameStatus = STATUS_NORMAL;
        myPosSave = false;
        
        AdvertisementManager.getInstance().setShowHouseAds(true);
        AdvertisementManager.getInstance().setShowDialogAds(true);
        AdvertisementManager.getInstance().setShowIconAds(true);
        AdvertisementManager.getInstance().setShowBanner(true);
        AdvertisementManager.getInstance().setBannerDown();
    }
    
    /// <summary>
    /// Same teardown as backToTitle, but with a different loading argument and no change to the
    /// ads.
    /// </summary>
    public void returnToGame()
    {
        GameTest.getInstance().myInitFlag = false;
        if(this.isGameTestHere())
        {
            UnityEngine.Object.Destroy(MainChar.getInstance().gameObject);
        }
        UIInterface.getInstance().gotoLoading(0, 10, false);
        myGameStatus = STATUS_NORMAL;
        myPosSave = false;
        
        Debug.Log("backToTitle");
    }

    public void ReStartGame()
    {
        GameTest.getInstance().myInitFlag = false;
        if(this.isGameTestHere())
        {
            UnityEngine.Object.Destroy(MainChar.getInstance().gameObject);
        }
        // Reloads the current stage through the loading scene in continue mode.
        LoadScene(myGameStage, GlobalRes.SCENE_STATUS_CONTINUE);
        myGameStatus = STATUS_NORMAL;
        myPosSave = false;
    }

    public void PassStage()
    {
        // Stages are 1-based here, so stage 3 sets isStageClear[2].
        MainCharStat.getInstance().isStageClear[myGameStage - 1] = true;
        MainCharStat.getInstance().unlockStage(MainCharStat.getInstance().myCurStageID);

        for (int i = 0; i < 7; ++i)
        {
            MainCharStat.getInstance().myInventory.IsLoadedMyEq[i] = true;
        }

        myGameStatus = STATUS_NORMAL;
        // After stage 9 the game goes to scene 11 in menu mode, and the stage number does not
        // advance.
        if (myGameStage >= 9)
        {
            LoadScene(11, GlobalRes.SCENE_STATUS_MENU);
            return;
        }

        myGameStage++;
        MainCharStat.getInstance().myCurStageID = myGameStage;
        StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(myGameStage);
        // Moves the character to the next stage's start and clears its statuses. It recomputes the
        // maximums and refills HP and PP before the load.
        MainChar.getInstance().gameObject.transform.position = info.myStartPos;
        MainCharStat.getInstance().myStatusManager.clearAllStatus();
        MainCharStat.getInstance().updateMaxHP(0f);
        MainCharStat.getInstance().updateMaxPP();
        MainCharStat.getInstance().myCurrHP = MainCharStat.getInstance().myMaxHP;
        MainCharStat.getInstance().myCurrPP = MainCharStat.getInstance().myMaxPP;

        LoadScene(myGameStage, GlobalRes.SCENE_STATUS_LEVEL);
    }


    ///////////UpdateUI

    public void RunLevelupEffect(int i)
    {
        myUIMainMenu.runLevelupAnimation(i);
        SoundManager.getInstance().playSpSound("UI_04b");
    }

    public void setNoticeMessage(string content, string nextContent, bool haveTwoContent)
    {
        // Ignored until searchCamera has found the UI, for empty text, and when notices are
        // switched off.
        if (!isInScene)
        {
            return;
        }
        if(content.Length <= 0)
        {
            return;
        }
       
        if(needShowNoticeFlag)
        {
            myUIQuestInfo.setNewMessage(content, nextContent, haveTwoContent);
        }
    }

    public void setMenuEnableClick(bool isEnable)
    {
        myUIMainMenu.setEnalbeMenuCheck(isEnable);
    }

    public bool isTouchMenu(Vector2 touchPoint)
    {
        return myUIMainMenu.isMenuItemClicked(touchPoint);
    }

    public bool isTouchQuest(Vector2 touchPoint)
    {
        return myUIQuestInfo.isQuestClicked(touchPoint);
    }

    public bool isTouchChange(Vector2 touchPoint)
    {
        return myUIMainMenu.isChangeWeaponClicked(touchPoint);
    }

    public bool isTouchIPA(Vector2 touchPoint)
    {
        return myUIMainMenu.isIPAClicked(touchPoint);
    }

    public bool isTouchMapZoom(Vector2 touchPoint)
    {
        return miniMapClass.isClickZoomButton(touchPoint);
    }

    public bool isTouchMapStage9Zoom(Vector2 touchPoint)
    {
        return myUIStage9MiniMap.isClickZoomButton(touchPoint);
    }

    public void touchMapZoomEvent()
    {
        miniMapClass.onZoomMApEvent();
    }
    public void touchMapStage9ZoomEvent()
    {
        myUIStage9MiniMap.onZoomMApEvent();
    }

    public bool isTouchSkill(Vector2 touchPoint, int index)
    {
        // Touch is refused only when the game is not normal and the camera is moving at the same
        // time.
        if (myGameStatus != Game.STATUS_NORMAL &&
            MainCamera.getInstance().myStatus == MainCamera.STATUS_MOVING)
        {
            return false;
        }
        return myUIMainMenu.isTouchSkill(index, touchPoint);
    }

    public void touchSkillEvent(int index)
    {
        myUIMainMenu.touchSkillEvent(index);
    }

    public bool isTouchItem(Vector2 touchPoint)
    {
        return myUIMainMenu.isTouchItem(touchPoint);
    }

    public void touchItemEvent()
    {
        myUIMainMenu.touchItemEvent();
    }

    /// <summary>
    /// Reuses the current floating-text object from GameTest, offset by half a unit right and down
    /// from pos.
    /// </summary>
    public void setFloatMessage(string message, Vector3 pos, Color col, int size)
    {
        GameObject obj = GameTest.getInstance().getCurrentFloatTextObj();
        FloatingText temp = obj.GetComponent<FloatingText>();
        
        temp.setText(message);
        temp.setColor(col);
        temp.setFontSize(size);
        obj.transform.position = pos + new Vector3(0.5f, -0.5f, 0);
        temp.StartAnimate();
    }

    /// <summary>
    /// Each channel's volume is the master volume times the channel slider. For example, master 0.5
    /// and SFX 0.8 give 0.4.
    /// </summary>
    public void resetSound()
    {
        //SE slider process
        float SEVol = myVal_MasterVol * myVal_SFXVol;
        SoundManager.getInstance().setVolume(SEVol);
        //BGM slider process
        float bgmVal = myVal_MasterVol * myVal_MusicVol;
        BGMManager.getInstance().setVolume(bgmVal);
    }

    private void processGameTimer()
    {
        if(myPausePrepareTimer > 0)
        {
            myPausePrepareTimer -= Time.deltaTime;
            if(myPausePrepareTimer <= 0)
            {
                myPausePrepareTimer = 0;
                // In a tutorial, the stored status is ignored: step 23 resumes the game and any
                // other step pauses it.
                if(isInTutorial)
                {
                    if(myTutiral.checkTutorialFlag() == 23)
                    {
                        myGameStatus = STATUS_NORMAL;
                    }
                    else
                    {
                        myGameStatus = STATUS_PAUSE;
                    }
                }
                else
                {
                    myGameStatus = myPausePrepareStatus;
                }
            }
        }
        
        if(canUpdateTutorialTime)
        {
            if(myTutDelayTimer > 0)
            {
                myTutDelayTimer -= Time.deltaTime;
            }
            else
            {
                // After the delay, step 11 awards 100 experience with a floating label, while step
                // 36 only advances. Both stop the tutorial timer and reopen the dialog.
                if (myTutiral.checkTutorialFlag() == 11)
                {
                    myUITutorialCourt++;
                    setFloatMessage(100 + " Exp", MainChar.getInstance().gameObject.transform.position + new Vector3(0, 1.5f, 0), new Color(1, 0.9f, 0, 1), GlobalRes.FONT_SIZE);
                    MainChar.getInstance().myCharStat.addExp(100);
                    isInTutorial = true;
                    canUpdateTutorialTime = false;
                    myTutiral.showMyDialog(false);
                }
                else if (myTutiral.checkTutorialFlag() == 36)
                {
                    myUITutorialCourt++;
                    isInTutorial = true;
                    canUpdateTutorialTime = false;
                    myTutiral.showMyDialog(false);
                }
            }
        }
        
        
        // Counts down the boss delay, then pans to the boss once with the lock on. That pan starts
        // the 1.3 second return countdown.
        if (myDelayTimer > 0 && mySetCam)
        {
            myDelayTimer -= Time.deltaTime;
        }
        else if(myDelayTimer <= 0 && mySetCam)
        {
            PanCamToPos(myBoss.transform.position, true);
            mySetCam = false;
        }
        
        if(myCamCounter > 0)
        {
            myCamCounter -= Time.deltaTime;
            // When the countdown drops below zero, the camera pans back to the character without
            // the lock.
            if(myCamCounter < 0)
            {
                myCamCounter = 0;
                PanCamToPos(MainChar.getInstance().gameObject.transform.position, false);
            }
        }
    }


    /// <summary>
    /// Stores the target stage and status on the singleton, then loads scene 12 instead of the
    /// target scene itself.
    /// </summary>
    public void LoadScene(int scenID, int status)
    {
        Game.getInstance().myTargetSceneID = scenID;
        Game.getInstance().myLoadSceneStatus = status;
        SceneManager.getInstance().loadScene(12);
    }

    private void Update()
    {
        if(AdvertisementManager.getInstance() != null)
        {
            AdvertisementManager.getInstance().process();
        }
        
        // Searches for the UI cameras only once GameTest exists, and keeps retrying until the
        // search succeeds.
        if(!myCamSearch && GameTest.getInstance() != null)
        {
            this.searchCamera();
        }
    }
    
    private void OnGUI()
    {
        if(AdvertisementManager.getInstance() != null)
        {
            AdvertisementManager.getInstance().Draw();
        }
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {

        }
        else
        {
            // Each return from the background sends a new app-open request to the ad SDK.
            Playhaven.requestAppOpen();
        }
    }
    private void ShowPlayHavenInterstitial()
    {
        Playhaven.sendContentRequest(GlobalRes.KEY_PlayHavenInterPlacement, true, true, null);
    }
    public void ShowInterstitial()
    {
        myInterstitialCount++;
        // The count resets to 0 and an interstitial is requested on every third call. For example,
        // calls 1 and 2 only count, and call 3 shows the ad.
        if (myInterstitialCount > 2) 
        {
            //reset to zero
            myInterstitialCount = 0;
            ShowPlayHavenInterstitial();
        }
        // The counter goes to the shared store and is flushed, so the rhythm survives restarts.
        PlayerPrefs.myPlayerPrefsPath(-1);
        PlayerPrefs.SetInt("KEY_ADS_INTER_COUNT", myInterstitialCount);
        PlayerPrefs.Flush();
    }
}
