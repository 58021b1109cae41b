/*
 * Runs one level scene from its camera object. It fits the camera to the screen, tracks which
 * light points are on, and turns the level into a win once all are on, or into a fail when
 * GameFail is called. Both outcomes record the elapsed time in GameInfo, play a sound, wait
 * briefly and load the "LoadLevel" scene, and a win first advances and saves the level. When
 * GameInfo.levelValue is 0 the scene is the end screen, which only shows the summed best time and
 * the total play time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Must sit on an object with a Camera, because ChangeCameraSize and GameFail read it through
/// GetComponent.
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// One entry per slot of allLightObj, in the same order. It is allocated in Start only for
    /// gameplay scenes with at least one light.
    /// </summary>
    private LightInfo[] allLightInfo;

    /// <summary>
    /// 光点状态信息
    /// </summary>
    public struct LightInfo
    {
        public GameObject lightObj;
        /// <summary>
        /// Stays false until that light reports it is on.
        /// </summary>
        public bool lightOpenFlag;
    }

    /// <summary>
    /// 当前关卡的所有光点
    /// </summary>
    public GameObject[] allLightObj;

    // ---  结束字体  --- //
    /// <summary>
    /// 感谢字幕内容对象(得分:)
    /// </summary>
    public Text thanksScoreText;
    /// <summary>
    /// 感谢字幕内容对象(通关时间:)
    /// </summary>
    public Text thanksTotalTimeText;

    /// <summary>
    /// 过关或失败音效
    /// </summary>
    private GameObject winOrFailSoundObj;

    /// <summary>
    /// 当前关卡管理对象
    /// </summary>
    private static LevelManager levelManagerObj = null;


    /// <summary>
    /// Returns the instance whose Start ran most recently, or null before any Start.
    /// </summary>
    public static LevelManager GetLevelManagerObj
    {
        get
        {
            return levelManagerObj;
        }
    }


    // Use this for initialization
    void Start()
    {
        // 设置不同机型适配
        ChangeCameraSize();

        // 加载关卡信息
        LoadLevel.LevelStart();

        // 关闭休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 初始化
        levelManagerObj = this;
        // 正常状态
        GameInfo.ChangeGameState(GameInfo.GameState.Normal);

        // 是否是通关场景
        if (GameInfo.levelValue == 0)
        {
            // 设置通关信息
            if (thanksScoreText != null)
            {
                // An empty result means no best time is stored, and the text placed in the scene
                // stays unchanged.
                string thanksScoreStr = GameInfo.GetPlayerPassAllLevelBestScore();

                if (!string.IsNullOrEmpty(thanksScoreStr))
                {
                    thanksScoreText.text = thanksScoreStr;
                }
            }

            if (thanksTotalTimeText != null)
            {
                string totalTimeStr = GameInfo.GetPlayGameTotalTime();

                if (!string.IsNullOrEmpty(totalTimeStr))
                {
                    thanksTotalTimeText.text = totalTimeStr;
                }
            }

            // Returns before the lights and the win/fail sound object are looked up.
            return;
        }
        else
        {
            // 初始化信息
            if (allLightObj.Length > 0)
            {
                // Each light gets LightStateChange as its callback, so every on/off change
                // re-checks the whole level.
                allLightInfo = new LightInfo[allLightObj.Length];

                for (int i = 0; i < allLightObj.Length; i++)
                {
                    // 判断可能的错误时对象为空时
                    if (allLightObj[i] != null)
                    {
                        // 通知光点状态的更改
                        allLightObj[i].GetComponent<LightManager>().InitLight(new GameObjectStateChange(LightStateChange));

                        LightInfo _lightInfo = new LightInfo();
                        _lightInfo.lightObj = allLightObj[i];
                        _lightInfo.lightOpenFlag = false;

                        allLightInfo[i] = _lightInfo;
                    }
                    else
                    {
                        print(string.Format("[Error]LevelManager allLightObj is null,index:{0}", i));
                    }
                }
            }
        }

        // Found by tag here and used by PlayFailOrWinAudio.
        winOrFailSoundObj = GameObject.FindGameObjectWithTag(GameConst.tagWinOrFailSoundObj);
    }

    /// <summary>
    /// 改变Camera大小
    /// </summary>
    private void ChangeCameraSize()
    {
        // 当前正交的大小
        float orthographicSize = GetComponent<Camera>().orthographicSize;
        // 目标的宽高比
        float tarCameraScale = 16f / 9f;// 16 : 9

        // 横向尺寸/纵向尺寸 = 16 : 9
        float tarOrthographicWidth = orthographicSize * 2 * tarCameraScale;

        // 横向尺寸/纵向尺寸
        float curCameraScale = (Screen.width * 1f / Screen.height);
        // 当前横向尺寸
        float curOrthographicWidth = orthographicSize * 2 * curCameraScale;

        // 当前的值小于目标值
        if (curOrthographicWidth < tarOrthographicWidth)
        {
            // Keeps at least the width of a 16:9 view. For example, with size 5 on a 4:3 screen
            // the target width is 17.78 and the current width 13.33, so the size becomes 17.78 /
            // (1.333 * 2) = 6.67; wider screens keep their size.
            orthographicSize = tarOrthographicWidth / (curCameraScale * 2);

            GetComponent<Camera>().orthographicSize = orthographicSize;
        }
    }

    /// <summary>
    /// 光点状态改变
    /// </summary>
    void LightStateChange(GameObject lightObj, bool flag)
    {
        // 所有光点灯是否打开标记
        bool overFlag = true;


        // One pass updates the reporting light and checks all others, so a win fires only when
        // every entry is on after this change.
        for (int i = 0; i < allLightInfo.Length; i++)
        {
            if (allLightInfo[i].lightObj == lightObj)
            {
                allLightInfo[i].lightOpenFlag = flag;
            }

            // 判断其中的光点没有打开,则所有灯没打开
            if (!allLightInfo[i].lightOpenFlag)
            {
                overFlag = false;
            }
        }

        // 当所有灯打开
        if (overFlag)
        {
            // 设置状态
            {
                // Setting Win freezes the gears at once. The time recorded is the seconds since
                // the scene loaded, rounded, so 41.6 s records 42.
                GameInfo.ChangeGameState(GameInfo.GameState.Win);

                // 保存每次胜利时当前时间作为用时(正常游戏)
                GameInfo.RecordPlayerNowLevelTimeInfo(GameInfo.GameState.Win, GameInfo.levelValue, (int)Mathf.Round(Time.timeSinceLevelLoad));
            }

            // After 0.5 s DelayChangeGameState advances the level and loads the next scene.
            DoDelayChangeGameState(0.5f);
        }
    }

    /// <summary>
    /// 游戏失败时调用
    /// </summary>
    public void GameFail()
    {
        // 设置状态
        {
            GameInfo.ChangeGameState(GameInfo.GameState.Fail);

            // 保存每次失败时当前时间作为用时(正常游戏)
            GameInfo.RecordPlayerNowLevelTimeInfo(GameInfo.GameState.Fail, GameInfo.levelValue, (int)Mathf.Round(Time.timeSinceLevelLoad));
        }

        // 得到指定场景或序列编号的摄像机
        GameObject cameraObj = GameObject.FindWithTag(GameConst.tagMainCamera);

        // Zooms toward one unit below this camera's current size. The size change is applied to
        // the object tagged as main camera, and the delayed scene change follows when the zoom
        // ends.
        StartCoroutine(DelayGameOver(0.02f, GetComponent<Camera>().orthographicSize - 1, cameraObj));


        // 播放失败音效
        PlayFailOrWinAudio(false);
    }

    /// <summary>
    /// 失败时的动画
    /// </summary>
    /// <param name="timeValue">循环时间</param>
    /// <param name="targetValue">目标大小</param>
    /// <param name="cameraObj">相机对象</param>
    /// <returns></returns>
    private IEnumerator DelayGameOver(float timeValue, float targetValue, GameObject cameraObj)
    {
        yield return new WaitForSeconds(timeValue);

        // If no main camera is found, nothing further happens, including the scene change.
        if (cameraObj != null)
        {
            // 设置大小
            cameraObj.GetComponent<Camera>().orthographicSize = Mathf.Lerp(cameraObj.GetComponent<Camera>().orthographicSize, targetValue, Time.deltaTime);

            // 循环放大摄像机
            if (Mathf.Abs(cameraObj.GetComponent<Camera>().orthographicSize - targetValue) >= 0.1f)
            {
                // Each call does one step and starts a new coroutine 0.02 s later. A step moves a
                // Time.deltaTime fraction of the gap, so 5 toward 4 with 0.02 gives 4.98, and the
                // zoom ends within 0.1.
                StartCoroutine(DelayGameOver(timeValue, targetValue, cameraObj));
            }
            else
            {
                DoDelayChangeGameState(0.5f);
            }
        }
    }


    /// <summary>
    /// 设置结果转换
    /// </summary>
    /// <param name="waitTime">延时时间</param>
    private void DoDelayChangeGameState(float waitTime)
    {
        StartCoroutine(DelayChangeGameState(waitTime));
    }

    /// <summary>
    /// 延时改变游戏状态
    /// </summary>
    private IEnumerator DelayChangeGameState(float timeValue)
    {
        yield return new WaitForSeconds(timeValue);

        // 判断胜利状态
        if (GameInfo.nowGameState == GameInfo.GameState.Win)
        {
            // 关卡默认+1
            {
                // 小于关卡最大时
                if (GameInfo.levelValue < GameInfo.levelMaxValue)
                {
                    // Winning levels 1 to 14 moves to the next level; winning level 15 goes to
                    // level 0, the end scene.
                    GameInfo.levelValue += 1;
                }
                // 大于或等于的情况
                else
                {
                    // 第一次通关全部
                    if(!GameInfo.playerPassAllLevelFlag)
                    {
                        // The flag is set and saved only the first time all levels are cleared.
                        GameInfo.playerPassAllLevelFlag = true;

                        // 写入通关值
                        GameInfo.SavePlayerPassAllLevelInfo();
                    }

                    GameInfo.levelValue = 0;
                }

                // 记录玩家最大已激活关卡
                if (GameInfo.levelValue > GameInfo.playerMaxActivedLevelValue)
                {
                    // Only a higher level raises the maximum, so the 0 stored after the last level
                    // never does.
                    GameInfo.playerMaxActivedLevelValue = GameInfo.levelValue;
                    // 上传最大已激活关卡
                    SDKManager.SetUserLevel(GameInfo.levelValue);
                }

                // 保存玩家关卡信息
                GameInfo.SavePlayerNowLevelInfo();
                // 保存玩家最大已激活关卡信息
                GameInfo.SavePlayerMaxActivedLevelInfo();
            }

            // 播放通关成功音效
            PlayFailOrWinAudio(true);


            // 每关卡完成都传输数字
            {
                LoadLevel.LevelFinish();
            }


            // 判断通关所有关卡
            if (GameInfo.playerPassAllLevelFlag)
            {
                // The achievement check takes the number of cleared levels: 15 once all are done,
                // otherwise one below the highest unlocked level, so 3 when level 4 is unlocked.
                AchievementLogic.CheckAndUnlockAchievement(GameInfo.levelMaxValue);
            }
            else
            {
                // 检测成就解锁所需记录
                AchievementLogic.CheckAndUnlockAchievement(GameInfo.playerMaxActivedLevelValue - 1);
            }

            // Wins wait one more second, while fails load the scene right after the first delay.
            yield return new WaitForSeconds(1f);
        }


        // 进入当前加载逻辑脚本场景
        SceneManager.LoadSceneAsync("LoadLevel");
    }

    #region 播放成功或失败音效
    /// <summary>
    /// 播放成功或失败音效
    /// </summary>
    /// <param name="winFlag">true:音效代表胜利, false:音效代表失败</param>
    private void PlayFailOrWinAudio(bool winFlag)
    {
        // Relies on winOrFailSoundObj, which Start sets only in gameplay scenes.
        winOrFailSoundObj.GetComponent<WinOrFailSoundManager>().PlayFailOrWinAudio(winFlag);
    }
    #endregion
}
