// Stand-in for the Unity player of this game: boots scene 0 (the object holding s_bootstrap and the title screen)
// and runs the engine stand-in's frame loop, taking commands from the arguments or, with none, one a line from
// standard input: frames N, tap X Y, drag X1 Y1 X2 Y2 N, type TEXT, alert BUTTON|cancel, screen, quit ('#' starts a
// comment line).
using System;
using System.Globalization;
using UnityEngine;

public static class StandInPlayer
{
    static bool s_booted;

    public static int Main(string[] args)
    {
        Boot();
        if (args.Length > 0)
        {
            foreach (string a in args) if (!Run(a)) break;
        }
        else
        {
            string line;
            while ((line = Console.ReadLine()) != null) if (!Run(line)) break;
        }
        return 0;
    }

    /// <summary>Builds scene 0 once per process and runs its first frame.</summary>
    public static void Boot()
    {
        StandInProjectSettings.Apply();
        if (s_booted) return;
        s_booted = true;
        EngineLoop.SceneBuilder = StandInScenes.Build;
        EngineLoop.LoadSceneNow(0);
        EngineLoop.RunFrame();
    }

    static float N(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Run(string command)
    {
        string[] p = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return true;
        try
        {
            switch (p[0])
            {
                case "frames":
                    EngineLoop.RunFrames(p.Length > 1 ? int.Parse(p[1]) : 1);
                    break;
                case "tap":
                    Input.StandInTap(N(p[1]), N(p[2]));
                    EngineLoop.RunFrames(2);
                    break;
                case "drag":
                    int n = p.Length > 5 ? int.Parse(p[5]) : 10;
                    Input.StandInDrag(N(p[1]), N(p[2]), N(p[3]), N(p[4]), n);
                    EngineLoop.RunFrames(n + 2);
                    break;
                case "type":
                    TouchScreenKeyboard.StandInType(command.Trim().Length > 5 ? command.Trim().Substring(5) : "");
                    EngineLoop.RunFrame();
                    break;
                case "alert":
                    string answer = command.Trim().Length > 6 ? command.Trim().Substring(6) : "cancel";
                    if (answer == "cancel") EtceteraAndroid.StandInCancel();
                    else EtceteraAndroid.StandInAnswer(answer);
                    EngineLoop.RunFrame();
                    break;
                case "screen":
                    Console.WriteLine("-- screen (scene " + Application.loadedLevel + ", frame " + Time.frameCount + ")");
                    foreach (string line in GUI.StandInDescribe()) Console.WriteLine(line);
                    Console.WriteLine("--");
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("bad command '" + command + "': " + e.Message);
        }
        return true;
    }
}
