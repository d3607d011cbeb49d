/*
 * Menu buttons. Joining online or offline trims the name, hands it to Player_Oninit.StartGame on
 * the Gamecontrol object and destroys the menu. Other buttons show a rating prompt, share the high
 * score, or swap to the colour-picker canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginMenu : MonoBehaviour {
    public InputField Infield;
    public GameObject colorCanvas;

    public void Jointhegame(){
        string Name = Infield.text;
        // A null name becomes a single space.
        if(Name == null){
            Name=" ";
        }
        // Keeps at most 10 characters, so a 14-character name becomes its first 10.
        Name = Name.Substring(0,Mathf.Min(Name.Length,10));
        GameObject.FindWithTag("Gamecontrol").GetComponent<Player_Oninit>().StartGame(Name,true);
        Destroy(this.gameObject);
    }

    public void JointhegameOffline()
    {
        string Name = Infield.text;
        if(Name == null){
            Name=" ";
        }
        Name = Name.Substring(0,Mathf.Min(Name.Length,10));
        GameObject.FindWithTag("Gamecontrol").GetComponent<Player_Oninit>().StartGame(Name, false);
        Destroy(this.gameObject);
    }

    public void rateus()
    {
        string appleId = "YOUR_APPLE_APP_ID";//App id on App Store
        string appUrl = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID";//URL to application on Google Play
        // Native rating dialog set up with a store ID for each platform.
        MobileNativeRateUs mNativeRateUs = new MobileNativeRateUs("Like Laser.io?", "Please rate us to support future updates!");
        mNativeRateUs.SetAppleId(appleId);
        mNativeRateUs.SetAndroidAppUrl(appUrl);
        mNativeRateUs.Start();
    }

    public void SocialSharing()
    {
        // The shared message includes the saved Hiscore.
        UM_ShareUtility.ShareMedia("Laser.io", "I reached " + PlayerPrefs.GetInt("Hiscore") + " in Laser.io!");
    }
    public void Setcolor()
    {
        Instantiate(colorCanvas, Vector3.zero, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
