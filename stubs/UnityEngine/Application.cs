// Stand-in for the Unity engine: Application. Platform Android, language English, persistentDataPath from the
// GAME_SAVE_DIR environment variable (else save/ beside the program); LoadLevelAsync hands the scene index to the
// player's scene table at the end of the frame; OpenURL only prints.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        internal static int s_loadedLevel = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static int targetFrameRate { get; set; }
        public static int loadedLevel { get { return s_loadedLevel; } }
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineLoop.RequestScene(index); }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }
}
