// The shared fixture (one boot a process, saves in a fresh temp folder) and the few helpers that move the game
// to the state a test needs, by the player's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameFixture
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

    public static bool SlotHasSave(int slot) { return ((UIGameSelect)UnityEngine.Object.FindObjectOfType(typeof(UIGameSelect))).isSaveHere[slot]; }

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
        Until(() => MainCamera.getInstance().myStatus != MainCamera.STATUS_MOVING, 300);
        return MainChar.getInstance();
    }

    /// <summary>Past stage 1's tutorial start, as its chest, its events and its last overlay leave the game: weapons
    /// usable, every HUD control shown, the menu enabled.</summary>
    public static MainChar Veteran()
    {
        MainCharStat.getInstance().specailTut();
        MainCharStat.getInstance().setTutorial(GlobalRes.TUTOR_REBON + 1);
        Game.getInstance().setMenuEnableClick(true);
        EngineLoop.RunFrames(3);
        // The chest's weapons, picked up and equipped from the bag by drag.
        Inventory bag = MainCharStat.getInstance().myInventory;
        bag.addItem(ItemRes.getInstance().getItemById("w001"));
        bag.addItem(ItemRes.getInstance().getItemById("w006"));
        OpenMenu();
        Do("drag 1467 422 1030 500 10", "frames 2", "drag 1467 422 1030 500 10", "frames 2");
        CloseMenu();
        return MainChar.getInstance();
    }

    /// <summary>Taps the HUD portrait: the main menu opens on its inventory page.</summary>
    public static void OpenMenu()
    {
        Tap(142, 115);
        EngineLoop.RunFrames(3);
        Assert.Equal(Game.STATUS_MENU, Game.getInstance().myGameStatus);
    }

    public static void CloseMenu()
    {
        Tap("UICharStatus.myTex_Exit");
        Until(() => Game.getInstance().myGameStatus == Game.STATUS_NORMAL, 200);
        EngineLoop.RunFrames(3);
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

    /// <summary>Taps the action button (attack, or the action of the area the player stands in).</summary>
    public static void Action() { Vector2 c = GlobalRes.BUTTON1_POS.center; Tap(c.x, c.y); }

    /// <summary>In a stage with the player (a new game on slot 0 unless one runs already).</summary>
    public static MainChar InStage()
    {
        CloseDialogs();
        if (MainChar.getInstance() != null && GameTest.getInstance() != null && Application.loadedLevel >= 1 && Application.loadedLevel <= 9
            && Game.getInstance().myGameStatus == Game.STATUS_NORMAL && Time.timeScale > 0f)
            return MainChar.getInstance();
        NewGame(0);
        return Veteran();
    }
}
