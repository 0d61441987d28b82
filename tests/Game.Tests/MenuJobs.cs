// Boot, title, loading and the game select menu, by the player's taps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using PP = PreviewLabs.PlayerPrefs;

/// <summary>
/// The xUnit collection named game keeps these tests from running in parallel with each other. They
/// all drive one engine loop and share its static singletons and PlayerPrefs store.
/// </summary>
[Collection("game")]
public class MenuJobs
{
    /// <summary>
    /// Joins the text of every label drawn in the last GUI frame with '|', so one Contains check
    /// can match any label on the screen.
    /// </summary>
    static string Labels() { return string.Join("|", GUI.StandInLastFrame.Where(i => i.Kind == "Label").Select(i => i.Text)); }

    [Fact]
    public void BootCreatesManagersLoadsTablesAndShowsTitle()
    {
        Assert.Empty(GameFixture.BootErrors);
        Assert.Equal(0, GameFixture.BootScene);
        foreach (string name in new[] { "ItemRes", "StageRes", "EnemyRes", "LootPackRes", "EffectManager", "UIInterface", "SceneManager",
            "GeneralResourceManager", "CharStat", "Game", "BGMManager", "AdvertisementManager", "ApplicationLogin" })
            Assert.True(GameObject.Find("GameObject/Code/" + name) != null, name);
        Assert.True(GameObject.Find("InGamePurchase") != null && GameObject.Find("OpenIABEventManager") != null);
        Assert.Equal("Frozen Outpost", StageRes.getInstance().getStageInfo(1).myName);
        Assert.NotNull(EnemyRes.getInstance().getEnemyInfo(1));
        Assert.NotNull(ClassRes.getInstance().getClassInfoByID(GlobalRes.CLASS_SURVIVOR_ID));
        Assert.NotNull(SkillRes.getInstance());
        Assert.DoesNotContain("No Clip Found", GameFixture.BootLog);
        // The title's full-screen button is what scene 0 shows.
        Assert.Contains(GameFixture.BootScreen, l => l.StartsWith("Button       [0,0,2048,1536]"));
    }

    [Fact]
    public void AdServerCheckInEndsOnItsErrorPathWithoutAds()
    {
        ApplicationLogin login = GameObject.Find("GameObject/Code/ApplicationLogin").GetComponent<ApplicationLogin>();
        // No network: the check-in ran to its end with an empty answer and stored no user id.
        Assert.Contains("Login success! getting data", GameFixture.BootLog);
        // connection is true even though the check-in got only an empty answer.
        Assert.True(login.connection);
        Assert.Equal("", UnityEngine.PlayerPrefs.GetString("KEY_SPALS_ID"));
        Assert.DoesNotContain(GameFixture.BootErrors, e => e.Contains("ApplicationLogin"));
    }

    [Fact]
    public void AdsLetTheMenusBeTouchedAndCountInterstitials()
    {
        Play.ToGameSelect();
        AdvertisementManager ads = AdvertisementManager.getInstance();
        Assert.True(ads.canUITouch());
        // Takes the current error count as a baseline, so NewErrors later reports only errors
        // raised after this point.
        int errors = EngineLoop.Errors.Count;
        // Every pass through the loading screen counts an interstitial; the third shows one.
        string log = Play.Log(() => { Play.ToGameSelect(); Play.ToGameSelect(); Play.ToGameSelect(); });
        // Three passes through the loading screen must give exactly one content request, not zero
        // or one per pass.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "Playhaven: content request " + GlobalRes.KEY_PlayHavenInterPlacement));
        // The count carries across starts of the program.
        PP.StandInRestart();
        int count = PP.GetInt("KEY_ADS_INTER_COUNT", -1);
        Play.ToGameSelect();
        PP.StandInRestart();
        // The counter wraps at 3. A stored count of 1 becomes 2 after one more pass, and a count
        // of 2 becomes 0. If the key were missing, -1 would give (-1 + 1) % 3 = 0.
        Assert.Equal((count + 1) % 3, PP.GetInt("KEY_ADS_INTER_COUNT", -1));
        Assert.Empty(Play.NewErrors(errors));
        Assert.True(ads.canUITouch());
    }

    [Fact]
    public void TitleTapLoadsTheMenuThroughTheLoader()
    {
        Play.ToGameSelect();
        Game.getInstance().backToTitle();
        Assert.True(Play.Until(() => Application.loadedLevel == 0 && Play.Has("")));
        int errors = EngineLoop.Errors.Count;
        // The centre of the 2048 x 1536 screen falls inside the full-screen title button.
        Play.Tap(1024, 768);
        // The tap only sets the target scene and the load status. The scene itself changes over
        // later frames, which Until waits for.
        Assert.Equal(10, Game.getInstance().myTargetSceneID);
        Assert.Equal(GlobalRes.SCENE_STATUS_MENU, Game.getInstance().myLoadSceneStatus);
        Assert.True(Play.Until(() => Application.loadedLevel == 10));
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void LoaderBuildsStageOneForANewGame()
    {
        Play.EmptySlot(1);
        Play.Tap("UIGameSelect.myTex_StartBtn[1]");
        // The new game must first pass through the loading scene within the limit of 30 before the
        // stage is built.
        Assert.True(Play.Until(() => Application.loadedLevel == StandInScenes.SCENE_LOADING, 30));
        Assert.Equal(GlobalRes.SCENE_STATUS_NEW, Game.getInstance().myLoadSceneStatus);
        Play.WaitStage();
        Assert.Equal(SceneManager.SCENE_GAME_START, Application.loadedLevel);
        Assert.Equal(1, Game.getInstance().myGameStage);
        Assert.Equal(1, Game.getInstance().myUsedCharSlot);
    }

    [Fact]
    public void PickingASavedSlotShowsItsSummary()
    {
        Play.NewGame(0);
        MainCharStat.getInstance().myPlayTime = 3725;
        Game.getInstance().saveGame();
        UIGameSelect menu = Play.ToGameSelect();
        Play.EmptySlot(2);
        Play.PickSlot(0);
        Play.Do("frames 2");
        string labels = Labels();
        Assert.Contains(GlobalRes.DEFAULT_NAME[GlobalRes.CLASS_PIONEER_ID], labels);
        Assert.Contains(" Lv. 01", labels);
        Assert.Contains("Frozen Outpost", labels);
        // The play time 3725 splits as 1 * 3600 + 2 * 60 + 5, so the summary must read 001:02:05.
        Assert.Contains("001:02:05", labels);
        Assert.Contains(System.DateTime.Now.ToString("dd/MM/yyyy"), labels);
        Assert.True(Play.Has("UIGameSelect.myTex_DeleteSave"));
    }

    [Fact]
    public void CreateACharacterOnAnEmptySlot()
    {
        Play.EmptySlot(2);
        // Taps add 32 to a button's top-left corner so they land inside the button.
        Play.Tap(1440 + 32, 710 + 32);                  // survivor
        Play.Tap(783 + 32, 1062 + 32);                  // hair +
        Play.Tap(632 + 32, 1139 + 32);                  // hair colour - (wraps)
        Play.Tap(783 + 32, 1216 + 32);                  // clothes +
        Play.Tap(1100, 297);                            // name label opens the keyboard
        Play.Do("frames 1");
        Assert.True(TouchScreenKeyboard.visible);
        Play.Do("type Nadia");
        Play.Do("frames 2");
        MainCharStat stat = MainCharStat.getInstance();
        Assert.Equal(1, stat.myHairIndex);
        // Pressing minus on the first hair colour wraps to the last one, NUM_CUST[1] - 1.
        Assert.Equal(GlobalRes.NUM_CUST[1] - 1, stat.myHairColorIndex);
        Assert.Equal(1, stat.myClothIndex);
        Assert.Contains("Nadia", Labels());
        Assert.Contains(ClassRes.getInstance().getClassInfoByID(GlobalRes.CLASS_SURVIVOR_ID).myClassDesc, Labels());
    }

    [Fact]
    public void StartANewGameSavesTheSlotAndPosition()
    {
        Play.EmptySlot(2);
        Play.Tap(1440 + 32, 710 + 32);
        Play.Tap(1100, 297);
        Play.Do("frames 1", "type Nadia", "frames 1");
        Play.Tap("UIGameSelect.myTex_StartBtn[1]");
        MainChar player = Play.WaitStage();
        MainCharStat stat = MainCharStat.getInstance();
        Assert.Equal("Nadia", stat.myCharName);
        Assert.Equal(GlobalRes.CLASS_SURVIVOR_ID, stat.myClassID);
        Assert.Equal(1, stat.myLevel);
        Assert.Equal(StageRes.getInstance().getStageInfo(1).myStartPos, player.transform.position);
        // After the restart, path -1 selects the store shared by all slots, where the slot's
        // in-use flag lives. Path 2 then selects slot 2's own store, where its character's
        // position was saved.
        PP.StandInRestart();
        PP.myPlayerPrefsPath(-1);
        Assert.True(PP.GetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + 2));
        PP.myPlayerPrefsPath(2);
        Assert.Equal(5f, PP.GetFloat(GlobalRes.KEY_CHAR + 2 + "CharPosX", 0f));
    }

    [Fact]
    public void ContinueASavedSlotAfterARestartRestoresItsCharacterAndPosition()
    {
        MainChar player = Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Vector3 at = player.transform.position + new Vector3(2f, 0f, 3f);
        player.transform.position = at;
        Game.getInstance().savePosition(0);
        // More experience than level 1 needs, so the saved level and experience differ from a new
        // game's.
        stat.addExp(stat.getExpNeed(1) + 7);
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("a003"));
        stat.myQuestFinish[1] = true;
        Game.getInstance().saveGame();
        int level = stat.myLevel, exp = stat.myExp, coins = Game.getInstance().myCoin;
        PP.StandInRestart();                                // a fresh start of the program's store
        Play.ToGameSelect();
        Play.PickSlot(0);
        Assert.Equal(level, stat.myLevel);
        Play.Tap("UIGameSelect.myTex_StartBtn[1]");
        Assert.Equal(GlobalRes.SCENE_STATUS_LOADSAVE, Game.getInstance().myLoadSceneStatus);
        player = Play.WaitStage();
        // The character must return to the exact position saved by savePosition, not to the
        // stage's start position.
        Assert.Equal(at, player.transform.position);
        Assert.Equal(2, Game.getInstance().myGameStage);
        Assert.Equal(level, stat.myLevel);
        Assert.Equal(exp, stat.myExp);
        Assert.Equal(1, Play.InBag("a003"));
        Assert.Equal("w006", stat.getEqList()[UIInventory.UI_RANGE].itemID);
        Assert.True(stat.myQuestFinish[1]);
        Assert.True(stat.isUnlockStage[1]);
        Assert.Equal(coins, Game.getInstance().myCoin);
    }

    [Fact]
    public void DeleteASaveSlotAfterConfirming()
    {
        Play.NewGame(1);
        UIGameSelect menu = Play.ToGameSelect();
        Play.PickSlot(1);
        Play.Tap("UIGameSelect.myTex_DeleteSave");
        // Cancel must leave both the slot's flag and its save file in place. Only the confirm tap
        // below removes them.
        Play.Tap("UIGameSelect.myTex_Cancel");
        Assert.True(menu.isSaveHere[1]);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(GameFixture.SaveDir, "PlayerPrefs_slot1.txt")));
        Play.Tap("UIGameSelect.myTex_DeleteSave");
        Play.Tap("UIGameSelect.myTex_Dialog_Confirm");
        Assert.False(menu.isSaveHere[1]);
        Assert.False(System.IO.File.Exists(System.IO.Path.Combine(GameFixture.SaveDir, "PlayerPrefs_slot1.txt")));
        PP.StandInRestart();
        // After a restart the slot's flag must still be gone, so the delete reached the stored
        // data and not only the menu.
        Assert.False(PP.GetBool(GlobalRes.KEY_CHAR + GlobalRes.KEY_CHAR_SLOT + 1));
        Assert.False(Play.ToGameSelect().isSaveHere[1]);
    }

    [Fact]
    public void StageSelectEntersOnlyUnlockedStages()
    {
        Play.NewGame(0);
        Play.ToGameSelect();
        Play.PickSlot(0);
        Play.Tap("UIGameSelect.myTex_MapSelect");
        Play.Do("frames 5");
        Play.Tap("UIStageSelect.myTex_itemFrame[1]");      // stage 2: locked
        Play.Do("frames 1");
        // Tapping a locked stage keeps the panel open but never shows the start button.
        Assert.True(Play.Has("UIStageSelect.myTex_BackBtn"));
        Assert.False(Play.Has("btn_start_on"));
        Play.Tap("UIStageSelect.myTex_itemFrame[0]");
        // The stage's short description shows whole at the top of its panel, frame after frame, while the panel
        // waits, scrolls and goes back to its top: no part of it falls below the panel.
        string desc = StageRes.getInstance().getStageInfo(1).desc;
        // The expected height is the panel's 415 scaled by scaleByPhone. A label cut short at the
        // bottom would show a smaller height.
        float whole = GlobalRes.scaleByPhone(new Rect(131f, 0f, 460f, 415f)).height;
        HashSet<float> shown = new HashSet<float>();
        // 600 frames cover the panel's wait, its scroll and its return to the top. A frame without
        // the label records 0, which fails the check below.
        for (int i = 0; i < 600; i++)
        {
            EngineLoop.RunFrame();
            GUI.StandInItem label = GUI.StandInLastFrame.FirstOrDefault(x => x.Kind == "Label" && x.Text == desc);
            shown.Add(label == null ? 0f : label.Rect.height);
        }
        Assert.Equal(new[] { whole }, shown);
        Play.Tap("btn_start_on");
        Assert.Equal(GlobalRes.SCENE_STATUS_LEVEL, Game.getInstance().myLoadSceneStatus);
        Play.WaitStage();
        Assert.Equal(1, Game.getInstance().myGameStage);
    }

    [Fact]
    public void MenuSettingsToggleAndSave()
    {
        Play.ToGameSelect();
        Play.PickSlot(0);                                   // the slot's store is selected
        Play.Tap(1163, 82);                                 // settings tab
        Play.Do("frames 10");
        Play.Tap(1357 + 32, 980 + 32);                      // enemy HP bars: off
        Play.Tap(1357 + 32, 1240 + 32);                     // helmet: off
        // Tapping 321 past the slider's left edge at 894 should set the volume to about half,
        // hence the 0.4 to 0.6 range below.
        Play.Tap(894 + 321, 270 + 32);                      // master volume: half
        Play.Tap(1242 + 32, 850 + 32);                      // notifications: on (saves the volume too)
        Game game = Game.getInstance();
        Assert.False(game.myVal_EnemyHPFlag);
        Assert.False(game.myVal_ShowHelmFlag);
        Assert.True(game.myVal_NoticationFlag);
        Assert.InRange(game.myVal_MasterVol, 0.4f, 0.6f);
        // Read back as the next start of the program reads them.
        game.myVal_EnemyHPFlag = true;
        game.myVal_MasterVol = 1f;
        PP.StandInRestart();
        game.LoadSettings();
        Assert.False(game.myVal_EnemyHPFlag);
        Assert.InRange(game.myVal_MasterVol, 0.4f, 0.6f);
        // These taps turn the settings back: HP bars and helmet on, volume full at 641 past the
        // slider's edge, and notifications toggled again, so later tests in the collection start
        // from those values.
        Play.Tap(1242 + 32, 980 + 32);
        Play.Tap(1242 + 32, 1240 + 32);
        Play.Tap(894 + 641, 270 + 32);
        Play.Tap(1242 + 32, 850 + 32);
    }

    [Fact]
    public void MoreAppsAndGiftizButtons()
    {
        Play.ToGameSelect();
        Play.Tap("UIGameSelect.myTex_btn[1]");
        // The more-apps button must open a web view dialog, which the next step cancels so that no
        // dialog stays open.
        Assert.Contains("web view", EtceteraAndroid.StandInOpenDialog);
        Play.Do("alert cancel");
        // The invisible texture must still take the tap and log the Giftiz click.
        string log = Play.Log(() => Play.Tap("UIGameSelect.m_textureInvisible"));
        Assert.Contains("Giftiz: button clicked", log);
    }
}
