// Stand-in for the Unity engine: SystemInfo, describing the headless Android stand-in device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
        public static string deviceModel { get { return "Stand-in device"; } }
    }
}
