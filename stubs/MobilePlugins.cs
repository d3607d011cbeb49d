// Stand-ins for the two mobile plug-ins (Mobile Native Popups' rate-us dialog and Ultimate Mobile's share
// sheet): no phone here, so each logs the dialog a phone would show, with its text.
using UnityEngine;

public class MobileNativeRateUs
{
    string title, message, appleId, androidAppUrl;
    public MobileNativeRateUs(string title, string message) { this.title = title; this.message = message; }
    public void SetAppleId(string id) => appleId = id;
    public void SetAndroidAppUrl(string url) => androidAppUrl = url;
    /// <summary>
    /// Only logs; the plug-in shows a dialog.
    /// </summary>
    public void Start() => Debug.Log("[Rate us dialog] " + title + " " + message + " [Rate: " + androidAppUrl + " / App Store id " + appleId + "] [Later] [No, thanks]");
}

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message) => Debug.Log("[Share sheet] " + caption + ": " + message);
}
