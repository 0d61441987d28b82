// Stand-in for the Prime31 Etcetera plug-in's event manager (Android): the static events raised
// when the player answers an alert or closes a web view (see EtceteraAndroid.StandInAnswer).
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
    public static event Action<string> alertButtonClickedEvent;
    public static event Action webViewCancelledEvent;

    internal static void RaiseAlertButtonClicked(string button)
    {
        if (alertButtonClickedEvent != null)
        {
            alertButtonClickedEvent(button);
        }
    }

    internal static void RaiseWebViewCancelled()
    {
        if (webViewCancelledEvent != null)
        {
            webViewCancelledEvent();
        }
    }
}
