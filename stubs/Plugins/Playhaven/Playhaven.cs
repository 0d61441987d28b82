// Stand-in for the PlayHaven ad plug-in binding (static Playhaven class): no ad service is reached;
// each call prints one line.
using System;

public static class Playhaven
{
    public static void init(string token, string secret, string gcmProjectNumber)
    {
        Console.WriteLine("Playhaven: init " + token);
    }

    public static void requestAppOpen()
    {
        Console.WriteLine("Playhaven: app open");
    }

    public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, string messageId)
    {
        Console.WriteLine("Playhaven: content request " + placement);
    }
}
