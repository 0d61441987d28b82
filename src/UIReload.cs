/*
 * Shows a loading screen and prepares character data before handing off to the loading flow. Start
 * chooses a path from Game's load-scene status: continue resets and then reloads the saved slot,
 * level resets to blank data, and any other status only arms the timer. Update waits while myTimer
 * is -1. With menu status it loads the target scene at once; otherwise it counts myTimer up to one
 * second, saves after half a second unless continuing, and then calls startGame. OnGUI draws the
 * backdrop, the loading text and four spinner layers that turn in opposite directions.
 */
using UnityEngine;

public class UIReload : MonoBehaviour
{
    private Texture2D myTex_Loadingtxt;
    private Rect myRect_Bg = new Rect();
    private Rect myRect_loadtxt = new Rect();
    private Rect myRect_Load = new Rect();
    /// <summary>
    /// Four spinner layers; OnGUI indexes these in step with loadRotate, so both arrays need four
    /// entries.
    /// </summary>
    public Texture2D[] myTex_Load = new Texture2D[4];
    /// <summary>
    /// Accumulated rotation of each layer in degrees, increased on every OnGUI call.
    /// </summary>
    private float[] loadRotate = new float[4];

    private Texture2D myTex_BlackBG;
    private Rect myRect_BlackBG = new Rect();
    private Vector2 pivot;
    public Texture2D myTex_BackScreen;

    private MainCharStat myCharStat;
    private int mySaveSlot;

    public float myTimer = 0;
    private bool myInitFlag = false;
    private bool myisSave = false;
    private bool myIsReStarted = false;
    private bool myIsGameStarted = false;

    void Start()
    {
        Debug.Log("UIRELOADing");
        mySaveSlot = MainCharStat.getInstance().myCurrentSaveSlot;

        Resources.UnloadUnusedAssets();
        myTex_Loadingtxt = Game.getInstance().LoadImage("loading");
        myTex_BlackBG = Resources.Load("Texture/uiimage/blackbg") as Texture2D;

        // At -1, Update skips all work until one of the branches below sets the timer to 0.
        myTimer = -1f;

        initpos();
        myInitFlag = true;

        // Restores normal time, so Time.deltaTime can advance myTimer in Update.
        Time.timeScale = 1f;

        if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_CONTINUE)
        {
            LoadSavedCharcter(mySaveSlot);
        }
        else if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_LEVEL) // new game
        {
            ReNewCharacter(mySaveSlot);
        }
        else
        {
            myTimer = 0f;
        }

        Game.getInstance().ShowInterstitial();
    }

    /// <summary>
    /// Clears character state to a blank start: the detail message, inventory items, portal
    /// position at the origin, and the finish flag and event start point of each of the
    /// GlobalRes.MAX_QUEST quests.
    /// </summary>
    private void ResetCharcacterData()
    {
        MainCharStat.getInstance().resetDetailmessage();
        MainCharStat.getInstance().myInventory.deleteItemData();

        // initPortalValue
        Game.getInstance().CharPosX = 0f;
        Game.getInstance().CharPosY = 0f;
        Game.getInstance().CharPosZ = 0f;

        //initQuest
        for (int i = 0; i < GlobalRes.MAX_QUEST; ++i)
        {
            MainCharStat.getInstance().myQuestFinish[i] = false;
            MainCharStat.getInstance().myEventStartPoint[i] = 0;
        }
        MainCharStat.getInstance().myQuestStartPoint = 0;
    }

    private void LoadSavedCharcter(int saveSlot)
    {
        Debug.Log("LoadSave!");

        // Points the preference store at this slot before any reads, so the load below uses the
        // chosen slot.
        PreviewLabs.PlayerPrefs.myPlayerPrefsPath(saveSlot);

        // The reset runs before the load, so saved values overwrite the cleared state instead of
        // being wiped by it.
        ResetCharcacterData();

        // load saved gamedata
        MainCharStat.getInstance().loadCharStatsData(saveSlot, true);

        myTimer = 0f;
    }

    private void ReNewCharacter(int saveSlot)
    {
        PreviewLabs.PlayerPrefs.myPlayerPrefsPath(saveSlot);

        ResetCharcacterData();
        myTimer = 0f;
    }

    /// <summary>
    /// Requests the loading flow; myIsReStarted makes any later call return early. Status NEW goes
    /// to scene id 1 with the flag true; any other status goes to Game's target scene with false.
    /// </summary>
    private void startGame()
    {
        if (myIsReStarted)
        {
            return;
        }
        if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_NEW) // new game
        {
            UIInterface.getInstance().gotoLoading(mySaveSlot, 1, true);
        }
        else
        {
            UIInterface.getInstance().gotoLoading(mySaveSlot, Game.getInstance().myTargetSceneID, false);
        }
        UIInterface.getInstance().myUILoading.setTargetPercentage(100);
        myIsReStarted = true;
    }

    private void SaveGame()
    {
        Game.getInstance().startNewGame(mySaveSlot);
    }

    private void initpos()
    {
        myRect_BlackBG = new Rect(0f, 0f, Screen.width, Screen.height);

        // Backdrop is laid out at four times its texture size and centred.
        myRect_Bg = GlobalRes.scaleByPhone(new Rect(0, 0, myTex_BackScreen.width * 4, myTex_BackScreen.height * 4), TextAnchor.MiddleCenter);

        for (int i = 0; i < loadRotate.Length; i++)
        {
            loadRotate[i] = 0;
        }

        // The spinner rect uses a quarter of the first layer's size, anchored lower right. The
        // pivot below is its centre with a small offset, and every layer rotates around that
        // point.
        myRect_Load = GlobalRes.scaleByPhoneiPad2(new Rect(50, 40, myTex_Load[0].width / 4, myTex_Load[0].height / 4), TextAnchor.LowerRight);
        pivot = new Vector2(myRect_Load.x + myRect_Load.width / 2f + 0.32f, myRect_Load.y + myRect_Load.height / 2f - 0.1f);

        if (Game.getInstance().myLanguage == "ja")
        {
            myRect_loadtxt = GlobalRes.scaleByPhone(new Rect(260, 80, myTex_Loadingtxt.width, myTex_Loadingtxt.height), TextAnchor.LowerRight);
        }
        else
        {
            myRect_loadtxt = GlobalRes.scaleByPhone(new Rect(260, 80, myTex_Loadingtxt.width, myTex_Loadingtxt.height), TextAnchor.LowerRight);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!myInitFlag)
        {
            return;
        }
        if (myTimer == -1f)
        {
            return; // game not start
        }
        if (myIsGameStarted)
        {
            return;
        }
        // Menu status skips the timer and loads the target scene directly; myIsGameStarted stops
        // later frames from loading it again.
        if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_MENU)
        {
            myIsGameStarted = true;
            SceneManager.getInstance().loadScene(Game.getInstance().myTargetSceneID);
            return;
        }

        if (myTimer < 1f)
        {
            myTimer += Time.deltaTime;
            // The save runs once, on the first frame past 0.5 s. myisSave blocks repeats, and a
            // continued game is not saved here.
            if (myTimer > 0.5f && !myisSave && Game.getInstance().myLoadSceneStatus != GlobalRes.SCENE_STATUS_CONTINUE)
            {
                SaveGame();
                myisSave = true;
            }
        }
        else if (!myIsGameStarted)
        {
            Debug.Log("Start Game !!");
            // Crystals are reset only for statuses other than continue and load-save.
            if (Game.getInstance().myLoadSceneStatus != GlobalRes.SCENE_STATUS_CONTINUE && Game.getInstance().myLoadSceneStatus != GlobalRes.SCENE_STATUS_LOADSAVE)
            {
                Debug.Log("Reset Crystal !!");
                MainCharStat.getInstance().ResetCrystal();
            }

            startGame();
            myIsGameStarted = true;
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(myRect_BlackBG, myTex_BlackBG);
        GUI.DrawTexture(myRect_Bg, myTex_BackScreen);

        GUI.BeginGroup(myRect_BlackBG);

        GUI.depth = UIInterface.LAYER_LOADING;

        GUI.DrawTexture(myRect_loadtxt, myTex_Loadingtxt);

        for (int i = 0; i < loadRotate.Length; i++)
        {
            // The matrix is saved and restored around each draw, so one layer's rotation does not
            // stack onto the next.
            Matrix4x4 matrixBackup = GUI.matrix;
            float newrotate = 1f;
            // Even layers step negatively and odd layers positively, by 5 - i degrees: -5, +4, -3,
            // +2 for i = 0 to 3. The step is applied per OnGUI call, and Unity can call OnGUI
            // several times per frame.
            if (i % 2 == 0)
                newrotate = -1f;
            loadRotate[i] += newrotate * (4 - i + 1);
            GUIUtility.RotateAroundPivot(loadRotate[i], pivot);
            GUI.DrawTexture(myRect_Load, myTex_Load[i]);
            GUI.matrix = matrixBackup;
        }
        GUI.EndGroup();
    }
}
