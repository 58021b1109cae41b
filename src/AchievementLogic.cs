/*
 * Starts the platform achievement service once per run and forwards game progress to it.
 * InitAchievementInfo must run first; after that, level-pass achievements are unlocked by number
 * and totals are written as named stats.
 */
using UnityEngine;
using PlatformServices;

//成就逻辑
public class AchievementLogic : MonoBehaviour {

    private static GameObject achievementObj = null;//成就进度记录实体

    public AchievementLogic()
    {
    }

    //初始化进度
    public static void InitAchievementInfo() {
        // The persistent object works as a run-once guard, so Achievements.Start is called only on
        // the first call.
        if (achievementObj == null)
        {
            achievementObj = new GameObject("AchievementObj");
            DontDestroyOnLoad(achievementObj);

            Achievements.Start();
        }
    }


    //检查是否满足解锁条件
    public static void CheckAndUnlockAchievement(int maxLevel) {
        // Covers every level up to maxLevel, so maxLevel 3 gives PassLevel_1 to PassLevel_3; zero
        // or a negative value unlocks nothing.
        for (int i = 1; i <= maxLevel; i++)
        {
            string achievementName = "PassLevel_" + i;

            if (!Achievements.IsUnlocked(achievementName))
            {
                Achievements.Unlock(achievementName);
            }
        }
    }


    public static void SetWinCount(int winCount)
    {
        Achievements.SetStat("WinCount", winCount);
    }

    public static void SetFailCount(int failCount)
    {
        Achievements.SetStat("FailCount", failCount);
    }

    public static void SetGameTime(int gameTime)
    {
        Achievements.SetStat("GameTime", gameTime);
    }

    public static void SetFirstPassAllTime(int allTime)
    {
        Achievements.SetStat("FirstPassAllTime", allTime);
    }


}
