/*
 * Holds fixed values for platform codes, store channel names, package identifiers,
 * semicolon-separated symbol lists per build variant and output file names. There is no logic
 * here.
 */
using UnityEngine;

public static class SDKConst
{
    //平台信息
    public const int PLATFORM_IOS = 1;
    public const int PLATFORM_AND = 2;

    //游戏信息
    public const string GameName = "Gear:治愈齿轮";
    public const string CHANNEL_STR_TAPTAP = "TapTap";
    public const string CHANNEL_STR_GOOGLE = "Google";

    public const string PNAME_ANDROID_TAPTAP = "com.peldetro.gear";
    public const string PNAME_IOS_APPSTORE = "com.peldetro.game.gear";

    //切换平台
    public static string SWITCH_ANDROID_TAPTAP = "SDK_UMENG_ANALYTICS;SDK_TAPTAP";
    public static string SWITCH_ANDROID_GOOGLE = "SDK_UMENG_ANALYTICS;SDK_GOOGLE";
    public static string SWITCH_STEAM = "SDK_STEAM";

    //文件名
    public static string FILENAME_ANDROID_TAPTAP = "TapTap";
    public static string FILENAME_ANDROID_GOOGLE = "Google";
}
