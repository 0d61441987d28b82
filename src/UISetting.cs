/*
 * Settings menu drawn inside the menu rect: three volume sliders and four on/off toggles, all
 * bound to fields on Game. Start loads the frame textures and runs init and show. It then runs
 * initPos, which calls loadInform to seed toggle state and button textures before sizing the
 * buttons from those textures. Draw routes each toggle press through drawButton to runFunction,
 * which writes the Game flag, saves settings and swaps the pair's textures through setButton. Draw
 * also copies slider values back to Game on every call. The exit button clears session state and
 * loads scene 10 with menu status.
 */
using UnityEngine;

public class UISetting : UIMenu
{
    /// <summary>
    /// Toggle ids; each one indexes the first dimension of rectBtn, myTexBtn and myValue, and
    /// runFunction switches on them.
    /// </summary>
    public const int UI_NOTIF = 0;
    public const int UI_HPBAR = 1;
    public const int UI_COMBAT = 2;
    public const int UI_HELMET = 3;

    /// <summary>
    /// Indexes into myVol and rectSlide.
    /// </summary>
    public const int UI_MASTER = 0;
    public const int UI_SFX = 1;
    public const int UI_MUSIC = 2;

    public Texture2D myTex_Slide;	// slide texture
    public Texture2D myTex_Exit;
 
    private Rect myRect_Exit;
    private Texture2D myTex_MasterBg;
    private Rect rectMasterBg = new Rect();
    private Texture2D myTex_SfxBg;
    private Rect rectSfxBg = new Rect();
    private Rect rectSlide_Sfx = new Rect();

    private Texture2D myTex_MusicBg;
    private Rect rectMusicBg = new Rect();
    private Rect rectSlide_Music = new Rect();

    private Texture2D myTex_NotiBg;
    private Rect rectNotiBg = new Rect();

    private Texture2D myTex_HpBarBg;
    private Rect rectHpBarBg = new Rect();

    private Texture2D myTex_CombatBg;
    private Rect rectCombatBg = new Rect();

    private Texture2D myTex_ShowHelm;
    private Rect rectShowHelm = new Rect();

    public Texture2D myTex_Confirm;
    private Rect rectConfirm = new Rect();

    public Rect rectTest = new Rect();
    public float _x, _y, _w, _h;
    public const float VOL_MAX = 609f;
    private float[] myVol = new float[3];
    private Rect[] rectSlide = new Rect[3];

    public bool isShowExit = true;

    private Rect myInventoryRect;

    private const int UI_BTN_OFF = 0;
    private const int UI_BTN_ON = 1;
    /// <summary>
    /// For each toggle, [id, UI_BTN_ON] and [id, UI_BTN_OFF] hold the two buttons of its pair.
    /// </summary>
    private Rect[,] rectBtn = new Rect[4, 2];
    public Texture2D[] myTex_Btn_I = new Texture2D[2];
    public Texture2D[] myTex_Btn_O = new Texture2D[2];
    public UnityEngine.GUIStyle btn_button;
    /// <summary>
    /// Textures currently shown for each pair, refreshed from myTex_Btn_I and myTex_Btn_O by
    /// loadInform and setButton.
    /// </summary>
    private Texture2D[,] myTexBtn = new Texture2D[4, 2];
    private bool[] myValue = new bool[4];
    public UnityEngine.GUISkin mySkin;
    private int selectedID = -1;
    private float org;
    private Game myGame;

    void Start()
    {
        myTex_CombatBg = Game.getInstance().LoadImage("settingUI/frame_combat_text");
        myTex_HpBarBg = Game.getInstance().LoadImage("settingUI/frame_enemy_hp");
        myTex_MasterBg = Game.getInstance().LoadImage("settingUI/frame_master_volume");
        myTex_MusicBg = Game.getInstance().LoadImage("settingUI/frame_music_volume");
        myTex_NotiBg = Game.getInstance().LoadImage("settingUI/frame_notifications");
        myTex_SfxBg = Game.getInstance().LoadImage("settingUI/frame_sfx_volume");
        myTex_ShowHelm = Game.getInstance().LoadImage("settingUI/frame_display_helmet");

        init();
        // myGame has to be set before initPos, because loadInform reads the flags through it.
        myGame = Game.getInstance();
        show();
        initPos();
    }

    void loadInform()
    {
        myValue[0] = myGame.myVal_NoticationFlag;
        myValue[1] = myGame.myVal_EnemyHPFlag;
        myValue[2] = myGame.myVal_CombatFlag;
        myValue[3] = myGame.myVal_ShowHelmFlag;
        // When a flag is true, the ON slot takes myTex_Btn_I[1] and the OFF slot takes
        // myTex_Btn_O[0]; when it is false, they take I[0] and O[1]. The two buttons of a pair
        // thus show opposite variants for the current state.
        for (int i = 0; i < 4; ++i)
        {
            if (myValue[i])
            {
                myTexBtn[i, UI_BTN_ON] = myTex_Btn_I[UI_BTN_ON];
                myTexBtn[i, UI_BTN_OFF] = myTex_Btn_O[UI_BTN_OFF];
            }
            else
            {
                myTexBtn[i, UI_BTN_ON] = myTex_Btn_I[UI_BTN_OFF];
                myTexBtn[i, UI_BTN_OFF] = myTex_Btn_O[UI_BTN_ON];
            }
        }
    }

    void initPos()
    {
        myInventoryRect = UIInterface.getInstance().myMenuRect;
        // Frames are centred on a 1024-wide layout before scaling; for example, a 600-wide texture
        // gets x = (1024 - 600) / 2 = 212. The four toggle frames below sit 75 units left of
        // centre.
        rectMasterBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - myTex_MasterBg.width) / 2f, 115, myTex_MasterBg.width, myTex_MasterBg.height));
        rectSfxBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - myTex_SfxBg.width) / 2f, 215, myTex_SfxBg.width, myTex_SfxBg.height));
        rectMusicBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - myTex_MusicBg.width) / 2f, 315, myTex_MusicBg.width, myTex_MusicBg.height));

        rectNotiBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - (myTex_NotiBg.width)) / 2f - 75, 425, myTex_NotiBg.width, myTex_NotiBg.height));
        rectHpBarBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - (myTex_HpBarBg.width)) / 2f - 75, 490, myTex_HpBarBg.width, myTex_HpBarBg.height));
        rectCombatBg = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - (myTex_CombatBg.width)) / 2f - 75, 555, myTex_CombatBg.width, myTex_CombatBg.height));
        rectShowHelm = GlobalRes.scaleByPhoneiPad2(new Rect((1024f - (myTex_ShowHelm.width)) / 2f - 75, 620, myTex_ShowHelm.width, myTex_ShowHelm.height));


        // This must run before the rectBtn lines, which take their widths and heights from
        // myTexBtn.
        loadInform();
        // myVol is still all zero here, so org records the slider's zero position; Draw rebuilds
        // all three slide rects on each call.
        rectSlide[0] = GlobalRes.scaleByPhone(new Rect(890f + myVol[0], 230f, myTex_Slide.width, myTex_Slide.height));
        org = rectSlide[0].x;

        // Buttons use a 2048-wide layout. Each texture is centred and then offset, ON by +250 and
        // OFF by +365, so OFF sits 115 units right of ON before scaling.
        rectBtn[0, 1] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[0, 1].width) / 2f + 250, 1050 - 200, myTexBtn[0, UI_BTN_ON].width, myTexBtn[0, UI_BTN_ON].height));
        rectBtn[0, 0] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[0, 0].width) / 2f + 365, 1050 - 200, myTexBtn[0, UI_BTN_OFF].width, myTexBtn[0, UI_BTN_OFF].height));
        rectBtn[1, 1] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[1, 1].width) / 2f + 250, 1083 - 103, myTexBtn[1, UI_BTN_ON].width, myTexBtn[1, UI_BTN_ON].height));
        rectBtn[1, 0] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[1, 0].width) / 2f + 365, 1083 - 103, myTexBtn[1, UI_BTN_OFF].width, myTexBtn[1, UI_BTN_OFF].height));

        rectBtn[2, 1] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[2, 1].width) / 2f + 250, 1110, myTexBtn[2, UI_BTN_ON].width, myTexBtn[2, UI_BTN_ON].height));
        rectBtn[2, 0] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[2, 0].width) / 2f + 365, 1110, myTexBtn[2, UI_BTN_OFF].width, myTexBtn[2, UI_BTN_OFF].height));

        rectBtn[3, 1] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[3, 1].width) / 2f + 250, 1240, myTexBtn[3, UI_BTN_ON].width, myTexBtn[3, UI_BTN_ON].height));
        rectBtn[3, 0] = GlobalRes.scaleByPhone(new Rect((2048f - myTexBtn[3, 0].width) / 2f + 365, 1240, myTexBtn[3, UI_BTN_OFF].width, myTexBtn[3, UI_BTN_OFF].height));

        // Thumb size is set on mySkin and multiplied by GlobalRes.uiScale so it matches the scaled
        // layout.
        mySkin.horizontalSliderThumb.fixedWidth = 50f * GlobalRes.uiScale;
        mySkin.horizontalSliderThumb.fixedHeight = 60f * GlobalRes.uiScale;

        myRect_Exit = GlobalRes.scaleByPhone(new Rect(1572, 1015, myTex_Exit.width, myTex_Exit.height));
    }

    public override void Draw()
    {
        // Recomputed on every Draw from the myVol values left by the previous call.
        rectSlide[0] = GlobalRes.scaleByPhone(new Rect(890f + myVol[0], 270f, myTex_Slide.width, myTex_Slide.height));
        rectSlide[1] = GlobalRes.scaleByPhone(new Rect(890f + myVol[1], 470f, myTex_Slide.width, myTex_Slide.height));
        rectSlide[2] = GlobalRes.scaleByPhone(new Rect(890f + myVol[2], 670f, myTex_Slide.width, myTex_Slide.height));

        GUI.BeginGroup(myInventoryRect);

        GUI.DrawTexture(rectMasterBg, myTex_MasterBg);
        GUI.DrawTexture(rectSfxBg, myTex_SfxBg);
        GUI.DrawTexture(rectMusicBg, myTex_MusicBg);

        GUI.DrawTexture(rectNotiBg, myTex_NotiBg);
        GUI.DrawTexture(rectHpBarBg, myTex_HpBarBg);
        GUI.DrawTexture(rectCombatBg, myTex_CombatBg);
        GUI.DrawTexture(rectShowHelm, myTex_ShowHelm);

        GUI.DrawTexture(rectConfirm, myTex_Confirm);

        for (int i = 0; i < 4; ++i)
        {
            drawButton(i);
        }

        Rect sliderTxt = GlobalRes.scaleByPhone(new Rect(894f, 270f, 642, myTex_Slide.height));
        // The skin is applied here so the sliders below use its thumb size.
        GUI.skin = mySkin;

        // Each slider reads the current Game value, lets the user drag it within 0 to 1, and
        // writes the result straight back to Game.
        myVol[0] = Game.getInstance().myVal_MasterVol;
        myVol[0] = GUI.HorizontalSlider(sliderTxt, myVol[0], 0f, 1f);
        Game.getInstance().myVal_MasterVol = myVol[0];

        sliderTxt = GlobalRes.scaleByPhone(new Rect(894f, 470f, 642, myTex_Slide.height));
        myVol[1] = Game.getInstance().myVal_SFXVol;
        myVol[1] = GUI.HorizontalSlider(sliderTxt, myVol[1], 0f, 1f);
        Game.getInstance().myVal_SFXVol = myVol[1];
        sliderTxt = GlobalRes.scaleByPhone(new Rect(894f, 670f, 642, myTex_Slide.height));
        myVol[2] = Game.getInstance().myVal_MusicVol;
        myVol[2] = GUI.HorizontalSlider(sliderTxt, myVol[2], 0f, 1f);
        Game.getInstance().myVal_MusicVol = myVol[2];

        // Sound levels are reapplied on every Draw call, whether or not a slider moved.
        Game.getInstance().resetSound();
        if (isShowExit)
        {
            GUI.DrawTexture(myRect_Exit, myTex_Exit);
            // A press counts only while the inherited myIsEnableToClick is set; clearing it
            // afterwards stops a second press from starting another scene load.
            if (GUI.Button(myRect_Exit, string.Empty, GUIStyle.none) && myIsEnableToClick)
            {
                // Before leaving, clears the save request, the checkpoint flag, the test
                // singleton's init flag, inventory items and dropped item data.
                Game.getInstance().isNeedSaveFlag = false;

                SoundManager.getInstance().playSound("UI_07");
                Game.getInstance().isInCheckPoint = false;
                GameTest.getInstance().myInitFlag = false;
                MainCharStat.getInstance().myInventory.deleteItemData();
                MainCharStat.getInstance().resetDropItemData();
                Game.getInstance().LoadScene(10, GlobalRes.SCENE_STATUS_MENU);
                myIsEnableToClick = false;
            }
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Each half draws its texture and then an invisible button over the same rect. Pressing the ON
    /// half sets the flag true and pressing the OFF half sets it false, even when the flag already
    /// has that value.
    /// </summary>
    private void drawButton(int id)
    {
        GUI.DrawTexture(rectBtn[id, UI_BTN_ON], myTexBtn[id, UI_BTN_ON]);
        if (GUI.Button(rectBtn[id, UI_BTN_ON], string.Empty, btn_button))
        {
            SoundManager.getInstance().playSound("UI_07");
            runFunction(id, true);
        }
        GUI.DrawTexture(rectBtn[id, UI_BTN_OFF], myTexBtn[id, UI_BTN_OFF]);
        if (GUI.Button(rectBtn[id, UI_BTN_OFF], string.Empty, btn_button))
        {
            SoundManager.getInstance().playSound("UI_07");
            runFunction(id, false);
        }
    }

    private void runFunction(int id, bool flag)
    {
        // Ids outside 0 to 3 return before any state is changed or saved.
        if (id < 0 || id > 3)
        {
            return;
        }
        switch (id)
        {
            case UI_NOTIF:
                myGame.myVal_NoticationFlag = flag;
                break;
            case UI_HPBAR:
                myGame.myVal_EnemyHPFlag = flag;
                // Enemy HP and helmet changes are also pushed live to Game, but only while
                // isShowExit is set.
                if (isShowExit)
                {
                    myGame.setEnemyHpVisble(flag);
                }
                break;
            case UI_COMBAT:
                myGame.myVal_CombatFlag = flag;
                break;
            case UI_HELMET:
                myGame.myVal_ShowHelmFlag = flag;
                if (isShowExit)
                {
                    myGame.updateHelm();
                }
                break;
        }
        // Settings are saved after every toggle press, and then the pair's textures are updated to
        // the new value.
        myGame.SaveSettings();
        setButton(id, flag);
    }

    /// <summary>
    /// Applies the same texture mapping as loadInform to a single toggle.
    /// </summary>
    private void setButton(int id, bool flag)
    {
        myValue[id] = flag;
        if (myValue[id])
        {
            myTexBtn[id, UI_BTN_ON] = myTex_Btn_I[UI_BTN_ON];
            myTexBtn[id, UI_BTN_OFF] = myTex_Btn_O[UI_BTN_OFF];
        }
        else
        {
            myTexBtn[id, UI_BTN_ON] = myTex_Btn_I[UI_BTN_OFF];
            myTexBtn[id, UI_BTN_OFF] = myTex_Btn_O[UI_BTN_ON];
        }
    }

    private Vector2 transformedPoint(Vector2 point)
    {
        Vector2 transformed;
        // Shifts x into the menu rect's local space.
        float tx = point.x - myInventoryRect.x;
        // Flips y to top-origin GUI space inside the menu; e.g. with Screen.height 768, menu y 100
        // and point y 200, ty = 768 - 200 - 100 = 468.
        float ty = Screen.height - (point.y) - myInventoryRect.y;
        transformed = new Vector2(tx, ty);
        return transformed;
    }
}
