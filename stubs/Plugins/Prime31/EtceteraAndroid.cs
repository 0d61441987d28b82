// Stand-in for the Prime31 Etcetera plug-in (Android native alerts, progress dialogs and web views).
// Each call prints one line. An alert or web view stays open until the player answers it
// (StandInAnswer) or closes it (StandInCancel); the answer raises the EtceteraAndroidManager event
// the game listens to.
using System;

public static class EtceteraAndroid
{
    private static bool myIsWebView;

    /// <summary>Describes the open alert or web view, or null when none is open.</summary>
    public static string StandInOpenDialog { get; private set; }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Open(false, "alert \"" + title + "\": \"" + message + "\" [" + positiveButton + "] [" + negativeButton + "]");
    }

    public static void showWebView(string url)
    {
        Open(true, "web view " + url);
    }

    public static void showProgressDialog(string title, string message)
    {
        Console.WriteLine("EtceteraAndroid: progress dialog \"" + title + "\": \"" + message + "\"");
    }

    /// <summary>Answers the open dialog: an alert closes and raises alertButtonClickedEvent with the
    /// button's text; a web view closes and raises webViewCancelledEvent.</summary>
    public static void StandInAnswer(string button)
    {
        bool? webView = Close();
        if (webView == true)
        {
            EtceteraAndroidManager.RaiseWebViewCancelled();
        }
        else if (webView == false)
        {
            EtceteraAndroidManager.RaiseAlertButtonClicked(button);
        }
    }

    /// <summary>Closes the open dialog: an alert raises nothing; a web view raises
    /// webViewCancelledEvent.</summary>
    public static void StandInCancel()
    {
        if (Close() == true)
        {
            EtceteraAndroidManager.RaiseWebViewCancelled();
        }
    }

    private static void Open(bool webView, string text)
    {
        myIsWebView = webView;
        StandInOpenDialog = text;
        Console.WriteLine("EtceteraAndroid: " + text);
    }

    // Closes the open dialog and tells whether it was a web view; null when none is open.
    private static bool? Close()
    {
        if (StandInOpenDialog == null)
        {
            Console.WriteLine("EtceteraAndroid: no dialog is open");
            return null;
        }
        bool webView = myIsWebView;
        Console.WriteLine("EtceteraAndroid: closed " + StandInOpenDialog);
        StandInOpenDialog = null;
        myIsWebView = false;
        return webView;
    }
}
