// The shared fixture (one boot a process, saves in a fresh temp folder) and the few helpers that move the game
// to the state a test needs, by the player's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameFixture : IDisposable
{
    public static string SaveDir;
    public static int BootScene;
    public static List<string> BootErrors, BootScreen;
    public static string BootLog;

    public GameFixture()
    {
        SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        BootLog = Play.Log(() => { StandInPlayer.Boot(); EngineLoop.RunFrames(30); });
        BootScene = Application.loadedLevel;
        BootErrors = EngineLoop.Errors.ToList();
        BootScreen = GUI.StandInDescribe();
    }

    public void Dispose()
    {
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture> { }

public static class Play
{
    /// <summary>Runs player commands ("tap X Y", "frames N", ...).</summary>
    public static void Do(params string[] commands) { foreach (string c in commands) StandInPlayer.Run(c); }

    /// <summary>What the game printed while act ran.</summary>
    public static string Log(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { act(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    public static string Screen() { return string.Join("\n", GUI.StandInDescribe()); }

    /// <summary>The centre of the last frame's first texture of that name (where the player sees it).</summary>
    public static Vector2 Where(string textureName)
    {
        GUI.StandInItem it = GUI.StandInLastFrame.FirstOrDefault(i => i.Kind == "Texture" && (i.Texture == textureName || i.Texture.EndsWith("/" + textureName)));
        Assert.True(it != null, "no " + textureName + " on screen:\n" + Screen());
        return it.Rect.center;
    }

    /// <summary>Drags from a point to the centre of a drawn texture.</summary>
    public static void DragTo(float x, float y, string textureName)
    {
        Vector2 to = Where(textureName);
        Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {3} 10", x, y, to.x, to.y), "frames 2");
    }

    public static bool Has(string buttonName) { return GUI.StandInFindButton(buttonName) != null; }

    /// <summary>Taps the first button of the last frame whose text or texture name matches.</summary>
    public static void Tap(string buttonName)
    {
        Vector2? p = GUI.StandInFindButton(buttonName);
        Assert.True(p != null, "no button " + buttonName + " on screen:\n" + Screen());
        Input.StandInTap(p.Value.x, p.Value.y);
        EngineLoop.RunFrames(2);
    }

    public static void Tap(float x, float y) { Input.StandInTap(x, y); EngineLoop.RunFrames(2); }

    /// <summary>Runs frames until cond holds (at most max frames).</summary>
    public static bool Until(Func<bool> cond, int max = 600)
    {
        for (int i = 0; i < max && !cond(); i++) EngineLoop.RunFrame();
        return cond();
    }

    public static List<string> NewErrors(int since) { return EngineLoop.Errors.Skip(since).ToList(); }

    static void CloseDialogs()
    {
        if (EtceteraAndroid.StandInOpenDialog != null) EtceteraAndroid.StandInCancel();
        if (TouchScreenKeyboard.visible) TouchScreenKeyboard.StandInType("");
        EngineLoop.RunFrame();
    }

    /// <summary>The game select menu (scene 10) on its start page, reloaded as the title's tap loads it.</summary>
    public static UIGameSelect ToGameSelect()
    {
        CloseDialogs();
        if (Application.loadedLevel == 0 && UnityEngine.Object.FindObjectOfType(typeof(UITitleScreen)) != null)
            Tap(1024, 768);
        else
            Game.getInstance().LoadScene(10, GlobalRes.SCENE_STATUS_MENU);
        Assert.True(Until(() => Application.loadedLevel == 10), "game select not reached:\n" + Screen());
        EngineLoop.RunFrames(5);
        return (UIGameSelect)UnityEngine.Object.FindObjectOfType(typeof(UIGameSelect));
    }

    /// <summary>Taps save slot n of the game select menu.</summary>
    public static void PickSlot(int slot) { Tap(990 + 32, 850 + slot * 94 + 32); }

    /// <summary>Game select with slot n picked and empty (its save deleted through the menu's dialog).</summary>
    public static UIGameSelect EmptySlot(int slot)
    {
        UIGameSelect menu = ToGameSelect();
        PickSlot(slot);
        if (menu.isSaveHere[slot])
        {
            Tap("UIGameSelect.myTex_DeleteSave");
            Tap("UIGameSelect.myTex_Dialog_Confirm");
            PickSlot(slot);
        }
        Assert.False(menu.isSaveHere[slot]);
        return menu;
    }

    /// <summary>A new game on slot n, played until stage 1 runs.</summary>
    public static MainChar NewGame(int slot)
    {
        EmptySlot(slot);
        Tap("UIGameSelect.myTex_StartBtn[1]");
        return WaitStage();
    }

    /// <summary>Runs until a stage plays with the player in it and the camera's opening pan is over.</summary>
    public static MainChar WaitStage()
    {
        Assert.True(Until(() => GameTest.getInstance() != null && MainChar.getInstance() != null && Application.loadedLevel >= 1 && Application.loadedLevel <= 9, 900),
            "stage not reached, scene " + Application.loadedLevel + ":\n" + Screen());
        EngineLoop.RunFrames(10);
        Settle();
        return MainChar.getInstance();
    }

    /// <summary>A new game on slot 0 taken to a stage (2 unless told) by the stage select, with stage 1 left behind as
    /// its tutorial and clear leave the game (the event table's tutorial count, the chest's flag, the unlock, the starter
    /// weapons picked up), then both weapons equipped from the bag by drag. Stage 1 starts its tutorial again: it is
    /// left once more after its first step.</summary>
    public static MainChar Veteran(int stage = 2)
    {
        NewGame(0);
        Dismiss();
        MainCharStat stat = MainCharStat.getInstance();
        stat.specailTut();
        stat.setTutorial(GlobalRes.TUTOR_REBON + 1);
        stat.unlockStage(stage);
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("w001"));
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("w006"));
        Game.getInstance().saveGame();
        ToGameSelect();
        PickSlot(0);
        Tap("UIGameSelect.myTex_MapSelect");
        EngineLoop.RunFrames(3);
        string frame = "UIStageSelect.myTex_itemFrame[" + (stage - 1) + "]";
        for (int i = 0; i < GlobalRes.NUM_STAGE && !Has(frame); i++) { Tap("UIStageSelect.myTex_Arrow[3]"); EngineLoop.RunFrames(30); }
        Tap(frame);
        EngineLoop.RunFrame();
        Tap("btn_start_on");
        WaitStage();
        Dismiss();
        Assert.Equal(stage, Game.getInstance().myGameStage);
        if (stage == 1)
        {
            EngineLoop.RunFrames(30);
            stat.specailTut();
            stat.setTutorial(GlobalRes.TUTOR_REBON + 1);
            Game.getInstance().setMenuEnableClick(true);
        }
        OpenMenu();
        Do("drag 1467 422 1030 500 10", "frames 2", "drag 1467 422 1030 500 10", "frames 2");
        CloseMenu();
        Assert.Equal("w001", stat.getEqList()[UIInventory.UI_MELEE].itemID);
        Assert.Equal("w006", stat.getEqList()[UIInventory.UI_RANGE].itemID);
        return MainChar.getInstance();
    }

    /// <summary>Taps the HUD portrait: the main menu opens on its inventory page.</summary>
    public static void OpenMenu()
    {
        Tap(142, 115);
        Game g = Game.getInstance();
        Assert.True(Until(() => g.myGameStatus == Game.STATUS_MENU, 60), "menu not open: status " + g.myGameStatus + " timeScale " + Time.timeScale
            + " isInTutorial " + g.isInTutorial + " camera " + MainCamera.getInstance().myStatus + "\n" + Screen());
        EngineLoop.RunFrames(3);
    }

    /// <summary>Shows a page of the main menu by its tab: 0 inventory, 1 skills, 2 quests, 3 settings.</summary>
    public static void Page(int tab)
    {
        if (Has("UICharStatus.tex_Tag_OFF[" + tab + "]")) Tap("UICharStatus.tex_Tag_OFF[" + tab + "]");
        EngineLoop.RunFrames(3);
        Assert.True(Has("UICharStatus.tex_Tag_ON[" + tab + "]"), "menu page " + tab + " not shown:\n" + Screen());
    }

    public static void CloseMenu()
    {
        Tap("UICharStatus.myTex_Exit");
        Game g = Game.getInstance();
        Assert.True(Until(() => g.myGameStatus == Game.STATUS_NORMAL, 200), "the menu's exit did not close it: enableTouch=" + g.enableTouch
            + " isInTutorial=" + g.isInTutorial + " isNeedSaveFlag=" + g.isNeedSaveFlag + " status=" + g.myGameStatus + "\n" + Screen());
        Settle();
    }

    /// <summary>At least n credits, bought the only way a test may: the billing stand-in delivers packs of 8000.</summary>
    public static void Credits(int n)
    {
        while (Game.getInstance().myCoin < n) OnePF.OpenIAB.StandInDeliverPurchase(UIAppPurchase.myProductList[5]);
    }

    /// <summary>Opens the shop of the check point at the stage's start.</summary>
    public static void OpenShop()
    {
        MainChar p = MainChar.getInstance();
        Walk(StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage).myStartPos + new Vector3(1f, 0f, 1f), 0.5f);
        Do("frames 20");
        Action();
        Do("frames 3");
        Assert.True(Game.getInstance().UICPoint.isShowing(), "the check point did not open");
        Tap(872 + 250, 800 + 50);
        Do("frames 5");
        Assert.True(Has("btn_buy_on"), "no shop:\n" + Screen());
    }

    /// <summary>Opens the check point at the stage's start and taps its Save.</summary>
    public static void SaveAtTheCheckPoint()
    {
        Walk(StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage).myStartPos + new Vector3(1f, 0f, 1f), 0.5f);
        Action();
        Do("frames 3");
        Tap(872 + 250, 660 + 50);
    }

    /// <summary>Opens the check point's shop, then the item upgrade page of the equipped gun.</summary>
    public static Weapon UpgradePageOfTheGun()
    {
        OpenShop();
        Tap(1287, 312);                                          // the equipped gun
        Tap(747, 785);                                           // upgrade
        return (Weapon)MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE];
    }

    /// <summary>The centre of the bag place (first page, all items) that holds an item of this id.</summary>
    public static Vector2 BagPlace(string itemID)
    {
        Inventory bag = MainCharStat.getInstance().myInventory;
        for (int i = 0; i < bag.myBagList.Count; i++)
            if (bag.getItemByUID((int)bag.myBagList[i]).itemID == itemID) return new Vector2(1467 + 65 * (i % 4), 422 + 65 * (i / 4));
        Assert.Fail("no " + itemID + " in the bag");
        return Vector2.zero;
    }

    /// <summary>How many of this item the bag lists.</summary>
    public static int InBag(string itemID)
    {
        Inventory bag = MainCharStat.getInstance().myInventory;
        int n = 0;
        foreach (object uid in bag.myBagList) if (bag.getItemByUID((int)uid).itemID == itemID) n++;
        return n;
    }

    /// <summary>Taps the confirm button of the open dialog (the last one drawn: dialogs draw over their page).</summary>
    public static void Confirm()
    {
        GUI.StandInItem b = GUI.StandInLastFrame.LastOrDefault(i => i.Kind == "Button" && i.Texture.EndsWith("/btn_confirm"));
        Assert.True(b != null, "no dialog to confirm:\n" + Screen());
        Tap(b.Rect.center.x, b.Rect.center.y);
        EngineLoop.RunFrames(2);
    }

    /// <summary>Gives the experience of one level through the game's own addExp, then closes its notice.</summary>
    public static void LevelUp()
    {
        MainCharStat stat = MainCharStat.getInstance();
        stat.addExp(stat.getExpNeed(stat.myLevel));
        Do("frames 120");                                       // the level-up notice
        Dismiss();
    }

    /// <summary>Taps through the subtitles and notices that pause the stage.</summary>
    public static void Dismiss()
    {
        for (int i = 0; i < 30 && Game.getInstance().myGameStatus == Game.STATUS_PAUSE; i++) Tap(1024, 768);
        Settle();
    }

    /// <summary>Runs until the camera has stopped moving (its pans hold the player's controls).</summary>
    public static void Settle()
    {
        EngineLoop.RunFrames(3);
        Until(() => MainCamera.getInstance() == null || MainCamera.getInstance().myStatus != MainCamera.STATUS_MOVING, 300);
    }

    /// <summary>Walks the player with the left stick towards target until within reach (at most max drags of 10 frames).</summary>
    public static bool Walk(Vector3 target, float reach = 1.5f, int max = 40)
    {
        for (int i = 0; i < max; i++)
        {
            Vector3 d = target - MainChar.getInstance().transform.position;
            d.y = 0f;
            if (d.magnitude <= reach) return true;
            // CharacterControl turns the stick's screen angle a into the world angle a - 3/4 pi on the ground.
            float a = Mathf.Atan2(d.z, d.x) + Mathf.PI * 0.75f;
            Vector2 c = GlobalRes.JOYSTICK_POS.center;
            int frames = Mathf.Clamp((int)(d.magnitude * 3f), 2, 10);
            Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {3} {4}",
                c.x, c.y, c.x + 150f * Mathf.Cos(a), c.y - 150f * Mathf.Sin(a), frames));
        }
        Vector3 e = target - MainChar.getInstance().transform.position;
        e.y = 0f;
        return e.magnitude <= reach;
    }

    /// <summary>Holds the action button and aims it towards target for the given frames (a ranged weapon fires).</summary>
    public static void Fire(Vector3 target, int frames = 30)
    {
        Vector3 d = target - MainChar.getInstance().transform.position;
        float a = Mathf.Atan2(d.z, d.x) + Mathf.PI * 0.75f;
        Vector2 c = GlobalRes.BUTTON1_POS.center;
        Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {3} {4}",
            c.x, c.y, c.x + 100f * Mathf.Cos(a), c.y - 100f * Mathf.Sin(a), frames));
    }

    /// <summary>Presses the action button for a few frames (attack, or the action of the area the player stands in).</summary>
    public static void Action()
    {
        Vector2 c = GlobalRes.BUTTON1_POS.center;
        Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {0} {1} 3", c.x, c.y));
    }

    /// <summary>A fresh stage 2 with the player armed (see Veteran).</summary>
    public static MainChar InStage()
    {
        CloseDialogs();
        return Veteran();
    }
}
