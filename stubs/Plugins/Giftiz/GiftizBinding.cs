// Stand-in for the Giftiz SDK binding: no Giftiz service is reached, so the button stays invisible;
// each call prints one line.
using System;

public static class GiftizBinding
{
    public enum GiftizButtonState
    {
        Invisible,
        Naked,
        Badge,
        Warning
    }

    public static GiftizButtonState giftizButtonState
    {
        get { return GiftizButtonState.Invisible; }
    }

    public static void buttonClicked()
    {
        Console.WriteLine("Giftiz: button clicked");
    }

    public static void missionComplete()
    {
        Console.WriteLine("Giftiz: mission complete");
    }
}
