// Stand-in for the Unity engine: Screen, a fixed 2048 x 1536 landscape display.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public static class Screen
    {
        public static int width { get { return 2048; } }
        public static int height { get { return 1536; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
}
