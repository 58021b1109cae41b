/*
 * On each enable it reports through SDKManager.ShowOriginalUI. ClickToUrl turns a button's int
 * argument into a Setting.TargetUrlType, calls the matching SDKManager jump method and opens that
 * store page with Application.OpenURL, following the same mapping as Setting.ClickToTurnTargetUrl.
 */
using UnityEngine;

public class Original : MonoBehaviour
{
    public Original()
    {

    }

    private void OnEnable()
    {
        SDKManager.ShowOriginalUI();
    }

    public void ClickToUrl(int value)
    {
        GameInfo.PlayClickAudio();

        // The cast does no range check, so a value outside 0–3 hits the default case. That case
        // keeps the initial URL and opens it without any SDKManager jump call.
        Setting.TargetUrlType type = (Setting.TargetUrlType)value;
       
        string targetUrl = "https://store.steampowered.com/app/1054770/Gear/";

        switch (type)
        {
            case Setting.TargetUrlType.steam:
                targetUrl = "https://store.steampowered.com/app/1054770/Gear/";
                SDKManager.JumpToSteam();
                break;
            case Setting.TargetUrlType.appstore:
                targetUrl = "https://apps.apple.com/cn/app/id1438694210";
                SDKManager.JumpToAppstore();
                break;
            case Setting.TargetUrlType.googleplay:
                targetUrl = "https://play.google.com/store/apps/details?id=com.peldetro.gear";
                SDKManager.JumpToGoogle();
                break;
            case Setting.TargetUrlType.taptap:
                targetUrl = "https://www.taptap.com/app/145358";
                SDKManager.JumpToTapTap();
                break;
            default:
                break;
        }

        print("" + value);

        if (!string.IsNullOrEmpty(targetUrl))
        {
            Application.OpenURL(targetUrl);
        }
    }
}
