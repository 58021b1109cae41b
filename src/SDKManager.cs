using System.Collections.Generic;
using PlatformServices;

/// <summary>
/// Reports the game's events, with their values, to the analytics service.
/// </summary>
public static class SDKManager
{
    private static bool initFlag = false;

    /// <summary>
    /// Starts the analytics service once.
    /// </summary>
    public static void InitSDK()
    {
        if (!initFlag)
        {
            initFlag = true;

            Analytics.Start(SDKConst.GameName);
        }
    }

    public static void StartLevel(int level)
    {
        Analytics.Event("StartLevel", LevelParams(level));
    }

    public static void FinishLevel(int level)
    {
        Analytics.Event("FinishLevel", LevelParams(level));
    }

    public static void FailLevel(int level)
    {
        Analytics.Event("FailLevel", LevelParams(level));
    }

    public static void SetUserLevel(int level)
    {
        Analytics.Event("SetUserLevel", LevelParams(level));
    }

    public static void StatisticsPiracyInfo(string eventId, Dictionary<string, string> paramsMap)
    {
        Analytics.Event(eventId, paramsMap);
    }

    public static void ShowSettingUI()
    {
        Analytics.Event("ShowSettingUI");
    }

    public static void ShowOriginalUI()
    {
        Analytics.Event("ShowOriginalUI");
    }

    public static void JumpToSteam()
    {
        Analytics.Event("JumpToSteam");
    }

    public static void JumpToAppstore()
    {
        Analytics.Event("JumpToAppstore");
    }

    public static void JumpToGoogle()
    {
        Analytics.Event("JumpToGoogle");
    }

    public static void JumpToTapTap()
    {
        Analytics.Event("JumpToTapTap");
    }

    private static Dictionary<string, string> LevelParams(int level)
    {
        return new Dictionary<string, string> { { "level", level.ToString() } };
    }
}
