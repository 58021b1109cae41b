using UnityEngine;

//成就逻辑
public class AchievementLogic : MonoBehaviour {

    private static GameObject achievementObj = null;//成就进度记录实体

    /// <summary>
    /// The hooks are static, so callers need no instance of this component.
    /// </summary>
    public AchievementLogic()
    {
    }

    //初始化进度
    public static void InitAchievementInfo() {

    }


    //检查是否满足解锁条件
    public static void CheckAndUnlockAchievement(int maxLevel) {


    }


    public static void SetWinCount(int winCount)
    {


    }

    public static void SetFailCount(int failCount)
    {

    }

    public static void SetGameTime(int gameTime)
    {

    }

    public static void SetFirstPassAllTime(int allTime)
    {

    }


}
