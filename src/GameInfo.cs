/*
 * Holds the game's global static state and keeps player progress in PlayerPrefs. The saved data
 * covers the current and highest unlocked level, an all-levels-cleared flag, win and fail counts,
 * the best time of each level and every recorded time of each level. Static initializers load the
 * saved values once, in declaration order, when the class is first used. Level scripts report each
 * result through RecordPlayerNowLevelTimeInfo. It updates the counters and time tables, writes
 * them back as JSON strings and forwards totals to AchievementLogic. A second part finds tagged
 * sound objects in the scene and applies the saved effect and music volumes to their AudioSource
 * components.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Every member is static, so its values live for the whole run and are shared by all scenes.
/// Levels run from 1 to levelMaxValue (15), and a level value of 0 stands for the end scene reached
/// after the last level. The win and fail counters are cached copies of their PlayerPrefs entries
/// and are written back through their property setters after each change.
/// </summary>
public class GameInfo : MonoBehaviour {

    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum GameState { Normal, Fail, Win,ChangeLevel }

    /// <summary>
    /// Gears turn only while this is Normal, and the delayed end-of-level step in LevelManager
    /// reads it to tell a win from a fail.
    /// </summary>
    public static GameState nowGameState = GameState.Normal;
    /// <summary>
    /// 关卡值
    /// </summary>
    public static int levelValue = GetPlayerNowLevelValue();
    /// <summary>
    /// 最大已激活关卡值
    /// </summary>
    public static int playerMaxActivedLevelValue = GetPlayerMaxActivedLevelValue();
    /// <summary>
    /// 总关卡值(15关)
    /// </summary>
    public const int levelMaxValue = 15;
    /// <summary>
    /// 玩家通关所有关卡的标记
    /// </summary>
    public static bool playerPassAllLevelFlag = GetPlayerPassAllLevelValue();

    /// <summary>
    /// 设置UI开启标记
    /// </summary>
    public static bool settingUIOpenFlag = false;


    /// <summary>
    /// 玩家总胜利次数
    /// </summary>
    private static int playerWinCount = GetOrSetPlayerWinCount;
    /// <summary>
    /// 玩家总失败次数
    /// </summary>
    private static int playerFailCount = GetOrSetPlayerFailCount;

    /// <summary>
    /// 玩家最大已激活的关卡(key)
    /// </summary>
    private const string playerMaxActivedLevelKey = "GearPlayerMaxActivedLevel";
    /// <summary>
    /// 玩家当前关卡(key)
    /// </summary>
    private const string playerNowLevelKey = "GearPlayerNowLevel";
    /// <summary>
    /// 玩家是否通关所有关卡(key)
    /// </summary>
    private const string playerPassAllLevelKey = "GearPlayerPassAllLevel";
    /// <summary>
    /// 玩家总胜利次数(key)
    /// </summary>
    private const string playerWinCountKey = "GearPlayerWinCount";
    /// <summary>
    /// 玩家总失败次数(key)
    /// </summary>
    private const string playerFailCountKey = "GearPlayerFailCount";

    /// <summary>
    /// 玩家通关最好成绩
    /// </summary>
    private const string playerBestScoreKey = "GearPlayerBestScore";
    /// <summary>
    /// 玩家数据成绩用时键
    /// </summary>
    private const string playerTotalTimeKey = "GearPlayerTotalTime";
    /// <summary>
    /// 写入已通关关卡数
    /// </summary>
    private const string passLevelValueKey = "passLevelValue";
    /// <summary>
    /// 写入已通关关卡数{单个关卡}
    /// </summary>
    private const string nowLevelPlayCountKey = "nowLevelPlayCount";
    /// <summary>
    /// 玩家通关{每个}关卡的最好成绩(key:关卡值,value:消耗时间)
    /// </summary>
    private static Dictionary<int, int> playerPassLevelBestScoreDic = GetPlayerBestScoreInfo();

    /// <summary>
    /// 关卡消耗的总时间字典(key:关卡值,value:消耗时间集合)
    /// </summary>
    private static Dictionary<int, List<int>> playerTotalTimeDic = GetPlayerTotalTimeInfo();
    /// <summary>
    /// 关卡消耗的时间{单关卡}
    /// </summary>
    private static List<int> levelTotalTimeList;

    /// <summary>
    /// 用于赋值音量的音效对象型
    /// </summary>
    private static string[] audioObjKey = new string[] { "Gear", "LightPoint", "MoveKey", "SwitchTarget", "RackMoveSound", "WinOrFailSound", "ChangeLevelUI" };
    /// <summary>
    /// 用于赋值音量的背景音乐
    /// </summary>
    private static string[] musicObjKey = new string[] { "BGSound", "BGRandomSound" };
    /// <summary>
    /// 场景里音量对象
    /// </summary>
    private static List<GameObject> audioObjList = new List<GameObject>();
    /// <summary>
    /// 场景里背景音乐对象
    /// </summary>
    private static List<GameObject> musicObjList = new List<GameObject>();

    /// <summary>
    /// 音量值
    /// </summary>
    public static float audioValue = 1;
    /// <summary>
    /// 背景音乐值
    /// </summary>
    public static float musicValue = 1;


    /// <summary>
    /// 改变游戏状态
    /// </summary>
    /// <param name="state">状态类</param>
    public static void ChangeGameState(GameState state)
    {
        // Only updates the shared field; recording the result and changing scenes are done
        // separately by the caller.
        nowGameState = state;
    }


    #region Key提示
    /// <summary>
    /// 获取玩家最大已激活的关卡
    /// </summary>
    private static int GetPlayerMaxActivedLevelValue()
    {
        // Defaults to 1 when nothing is saved, so a new player starts with only the first level
        // unlocked.
        return PlayerPrefs.GetInt(playerMaxActivedLevelKey, 1);
    }

    /// <summary>
    /// 保存玩家最大已激活关卡信息
    /// </summary>
    public static void SavePlayerMaxActivedLevelInfo()
    {
        // Writes the in-memory value; after a win LevelManager raises the field first and then
        // calls this.
        PlayerPrefs.SetInt(playerMaxActivedLevelKey, GameInfo.playerMaxActivedLevelValue);
    }

    /// <summary>
    /// 获取玩家当前关卡数
    /// </summary>
    private static int GetPlayerNowLevelValue()
    {
        // Defaults to 1 for a new player; after the last level 0 is stored, which opens the end
        // scene.
        return PlayerPrefs.GetInt(playerNowLevelKey, 1);
    }

    /// <summary>
    /// 保存玩家关卡信息
    /// </summary>
    public static void SavePlayerNowLevelInfo()
    {
        // Persists whatever levelValue holds, including 0 after the final level.
        PlayerPrefs.SetInt(playerNowLevelKey, GameInfo.levelValue);
    }



    /// <summary>
    /// 获取玩家是否通关所有关卡的状态
    /// </summary>
    private static bool GetPlayerPassAllLevelValue()
    {
        // Stored as 1 or 0. This reads playerMaxActivedLevelValue, whose initializer is declared
        // earlier and has therefore already run.
        int passAllFlag = PlayerPrefs.GetInt(playerPassAllLevelKey, 0);

        // 如果有通关任何关卡时
        if ((passAllFlag > 0) && (GameInfo.levelMaxValue > GameInfo.playerMaxActivedLevelValue))
        {
            // 设置玩家通关所有关卡状态
            GameInfo.playerPassAllLevelFlag = false;
            // A saved pass-all mark is cancelled while the highest unlocked level is below 15. For
            // example, stored flag 1 with max level 7 becomes 0 and is written back.
            passAllFlag = 0;

            // The save reads the static field, not this local, which is why the field is set to
            // false before saving.
            SavePlayerPassAllLevelInfo();
        }

        // The returned value becomes the initial value of playerPassAllLevelFlag.
        return (passAllFlag > 0);
    }

    /// <summary>
    /// 保存玩家是否通关所有关卡
    /// </summary>
    public static void SavePlayerPassAllLevelInfo()
    {
        // Saves 1 or 0 from the static field, so the field must be set before calling.
        PlayerPrefs.SetInt(playerPassAllLevelKey, (GameInfo.playerPassAllLevelFlag ? 1 : 0));

        // Passing true sends the sum of all recorded level times to AchievementLogic as the
        // all-levels completion time instead of the general play time.
        GetPlayerGameTotalTimeInfo(true);
    }

    /// <summary>
    /// 设置或获取玩家总胜利次数
    /// </summary>
    private static int GetOrSetPlayerWinCount
    {
        get
        {
            // Defaults to 0 for a player with no saved wins.
            return PlayerPrefs.GetInt(playerWinCountKey, 0);
        }
        set
        {
            // Every assignment is persisted at once and then pushed to the achievement logic as
            // the new total.
            PlayerPrefs.SetInt(playerWinCountKey, value);

            AchievementLogic.SetWinCount(value);
        }
    }

    /// <summary>
    /// 设置或获取玩家总失败次数
    /// </summary>
    private static int GetOrSetPlayerFailCount
    {
        get
        {
            // Defaults to 0; the setter below persists and reports fails the same way wins are
            // handled.
            return PlayerPrefs.GetInt(playerFailCountKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(playerFailCountKey, value);

            AchievementLogic.SetFailCount(value);
        }
    }

    /// <summary>
    /// 获取玩家通过关卡的最佳成绩信息
    /// </summary>
    private static Dictionary<int, int> GetPlayerBestScoreInfo()
    {
        // Expected JSON shape: {"passLevelValue": n, "level": time, ...}, one key for each of the n
        // levels saved, whatever their numbers.
        Dictionary<int, int> playerBestScoreDic = new Dictionary<int, int>();

        // 获取文件信息
        string playerBestScoreStr = PlayerPrefs.GetString(playerBestScoreKey, string.Empty);

        // 判断数据格式
        if(!string.IsNullOrEmpty(playerBestScoreStr))
        {
            // Any parse or cast error is only printed. The dictionary is left empty or partly
            // filled, and loading goes on.
            try
            {
                // Example of a saved string: {"passLevelValue":2,"3":40,"5":62} holds best times
                // of 40 s for level 3 and 62 s for level 5.
                JsonData playerBestScoreJson = JsonMapper.ToObject(playerBestScoreStr);

                if((playerBestScoreJson != null) && (playerBestScoreJson[passLevelValueKey] != null))
                {
                    // The count only acts as a gate: a value of 0 or less loads nothing. The
                    // levels actually read come from the keys.
                    int passLevelValue = (int)playerBestScoreJson[passLevelValueKey];

                    if(passLevelValue > 0)
                    {
                        // 添加所有关卡的的成绩
                        foreach (string levelKey in playerBestScoreJson.Keys)
                        {
                            // Every key but the count is a level; JSON keys are unique, so Add
                            // does not throw.
                            if (levelKey == passLevelValueKey)
                            {
                                continue;
                            }
                            // Keys are level numbers written as strings, so "5" becomes 5. A
                            // non-numeric key throws and ends up in the catch.
                            playerBestScoreDic.Add(int.Parse(levelKey), (int)playerBestScoreJson[levelKey]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                print(string.Format("[Exception]GameInfo GetPlayerBestScoreInfo ex:{0}", ex.Message));
            }
        }

        // Empty when nothing is saved or when parsing failed before any entry was added.
        return playerBestScoreDic;
    }

    /// <summary>
    /// 记录玩家最佳成绩信息
    /// </summary>
    /// <param name="state">游戏状态</param>
    /// <param name="score">分数(用时)</param>
    public static void RecordPlayerNowLevelTimeInfo(GameInfo.GameState state, int level, int score)
    {
        // Exceptions from the checks, the SDK calls or the saves are printed and do not reach the
        // caller, which is the level-end flow.
        try
        {
            // 判断数据格式
            if((level < 0) || (level > levelMaxValue) || (score < 0))
            {
                // Levels outside 0..15 and negative times are rejected; nothing is counted or
                // saved then.
                print(string.Format("[Error]RecordPlayerNowLevelTimeInfo stat:{0},level:{1},score:{2}", state, level, score));

                return;
            }

            // Any state other than Win, including Normal or ChangeLevel, is counted as a failure.
            if(state == GameState.Win)
            {
                SDKManager.FinishLevel(level);

                // 赢得次数+1
                playerWinCount += 1;
                // 保存赢的次数
                GetOrSetPlayerWinCount = playerWinCount;

                // 记录每个关卡的最好成绩
                if(playerPassLevelBestScoreDic.ContainsKey(level))
                {
                    // 如果这次的成绩比之前的成绩要低,则记录本次的成绩
                    if(playerPassLevelBestScoreDic[level] > score)
                    {
                        // A lower time is better. A stored 62 and a new 48 gives 48. A new 70
                        // keeps 62 and skips the save.
                        playerPassLevelBestScoreDic[level] = score;

                        SavePlayerBestScoreInfo();
                    }
                }
                else
                {
                    // The first win of a level always becomes its best time.
                    playerPassLevelBestScoreDic.Add(level, score);

                    SavePlayerBestScoreInfo();
                }
            }
            else
            {
                SDKManager.FailLevel(level);

                // 失败次数+1
                playerFailCount += 1;
                // 保存失败的次数
                GetOrSetPlayerFailCount = playerFailCount;
            }


            // 记录总共消耗的时间
            if (playerTotalTimeDic.ContainsKey(level))
            {
                // Every attempt, won or failed, appends its time. For example, a fail at 30 s
                // followed by a win at 45 s gives [30, 45] for that level.
                playerTotalTimeDic[level].Add(score);
            }
            else
            {
                List<int> _timeList = new List<int>();

                _timeList.Add(score);

                playerTotalTimeDic.Add(level, _timeList);
            }

            // Rewrites the whole table and then reports the new overall sum to achievements.
            SavePlayerTotalTimeInfo();
        }
        catch (Exception ex)
        {
            print(string.Format("[Exception]RecordPlayerNowLevelTimeInfo ex:{0}", ex.Message));
        }
    }

    /// <summary>
    /// 保存玩家当前关卡的最佳成绩信息
    /// </summary>
    private static void SavePlayerBestScoreInfo()
    {
        // Nothing is written while the dictionary is empty, so any earlier saved string stays as
        // it is.
        if(playerPassLevelBestScoreDic.Count > 0)
        {
            // The JSON is rebuilt from scratch each time. The stored count is the number of levels
            // with a best time, not the highest level.
            JsonData bestScoreJsonData = new JsonData();
            // 添加通过关卡数
            bestScoreJsonData[passLevelValueKey] = playerPassLevelBestScoreDic.Count;

            foreach (KeyValuePair<int, int> _item in playerPassLevelBestScoreDic)
            {
                // 写入Json文件
                bestScoreJsonData[_item.Key.ToString()] = _item.Value;
            }

            // 写入记录
            PlayerPrefs.SetString(playerBestScoreKey, bestScoreJsonData.ToJson());
        }
    }

    /// <summary>
    /// 获取玩家通关所有关卡的最好成绩,返回值{00:00:00}
    /// </summary>
    public static string GetPlayerPassAllLevelBestScore()
    {
        // Returns the sum of the best times of all cleared levels as hh:mm:ss. It returns an empty
        // string when that sum is 0, which LevelManager treats as nothing to show.
        string scoreStr = string.Empty;

        int _timeValue = 0;
        if (playerPassLevelBestScoreDic.Count > 0)
        {
            foreach(KeyValuePair<int,int> _item in playerPassLevelBestScoreDic)
            {
                _timeValue += _item.Value;
            }
        }

        if (_timeValue > 0)
        {

            int _hourValue = 0;
            int _minuteValue = 0;
            int _secondValue = 0;

            // Worked example: 3725 seconds gives 1 hour with 125 left, then 2 minutes with 5 left,
            // formatted as 01:02:05.
            _hourValue = _timeValue / 3600;
            int _remainTimeValue = (_timeValue - (_hourValue * 3600));
            _minuteValue = _remainTimeValue / 60;
            _remainTimeValue -= _minuteValue * 60;

            _secondValue = _remainTimeValue;

            // The "00" format pads to two digits but does not cap them, so 100 hours prints as
            // 100.
            scoreStr = string.Format("{0}:{1}:{2}", _hourValue.ToString("00"), _minuteValue.ToString("00"), _secondValue.ToString("00"));
        }

        return scoreStr;
    }



    /// <summary>
    /// 获取玩家成绩用时信息
    /// </summary>
    private static Dictionary<int, List<int>> GetPlayerTotalTimeInfo()
    {
        // Reads the per-level attempt lists written by SavePlayerTotalTimeInfo. Errors are handled
        // as in GetPlayerBestScoreInfo.
        Dictionary<int, List<int>> playerTotalTimeDic = new Dictionary<int, List<int>>();

        // 获取文件信息
        string playerTotalTimeStr = PlayerPrefs.GetString(playerTotalTimeKey, string.Empty);

        // 判断数据格式
        if (!string.IsNullOrEmpty(playerTotalTimeStr))
        {
            try
            {
                // Example of a saved string:
                // {"passLevelValue":1,"3":{"nowLevelPlayCount":2,"1":30,"2":45}} holds two
                // attempts at level 3.
                JsonData playerTotalTimeJson = JsonMapper.ToObject(playerTotalTimeStr);

                if ((playerTotalTimeJson != null) && (playerTotalTimeJson[passLevelValueKey] != null))
                {
                    int passLevelValue = (int)playerTotalTimeJson[passLevelValueKey];

                    if (passLevelValue > 0)
                    {

                        foreach (string levelKey in playerTotalTimeJson.Keys)
                        {
                            // Every key but the count is a level, as with best scores.
                            if (levelKey == passLevelValueKey)
                            {
                                continue;
                            }
                            List<int> levelTotalTimeList = new List<int>();

                            // 对应level值
                            JsonData everyTimeJson = playerTotalTimeJson[levelKey];
                            // 读取消耗时间
                            int everyTimeValue = (int)everyTimeJson[nowLevelPlayCountKey];
                            // Attempt keys are 1-based strings, matching ListToJsonData, and the
                            // stored count decides how many are read.
                            for(int j = 0; j < everyTimeValue; j++)
                            {
                                levelTotalTimeList.Add((int)everyTimeJson[(j + 1).ToString()]);
                            }

                            // 写入每个关卡的数据
                            playerTotalTimeDic.Add(int.Parse(levelKey), levelTotalTimeList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                print(string.Format("[Exception]GameInfo GetPlayerTotalTimeInfo ex:{0}", ex.Message));
            }
        }

        return playerTotalTimeDic;
    }

    /// <summary>
    /// 保存玩家游戏时间信息
    /// </summary>
    private static void SavePlayerTotalTimeInfo()
    {
        // An empty table writes nothing and sends no total to achievements.
        if (playerTotalTimeDic.Count > 0)
        {
            JsonData totalTimeJsonData = new JsonData();
            // 添加通过关卡数
            totalTimeJsonData[passLevelValueKey] = playerTotalTimeDic.Count;

            foreach (KeyValuePair<int, List<int>> _item in playerTotalTimeDic)
            {
                // 写入Json文件
                totalTimeJsonData[_item.Key.ToString()] = ListToJsonData(_item.Value);
            }

            // 写入记录
            PlayerPrefs.SetString(playerTotalTimeKey, totalTimeJsonData.ToJson());
            // 记录玩家总游戏时间
            GetPlayerGameTotalTimeInfo();
        }
    }

    /// <summary>
    /// List数据集转换为Json集
    /// </summary>
    /// <param name="timeList">List数据集</param>
    private static JsonData ListToJsonData(List<int> timeList)
    {
        // The count goes under nowLevelPlayCount and each time under keys "1" up to the count. For
        // example, [30, 45] becomes count 2, "1":30, "2":45.
        JsonData _jsonData = new JsonData();

        // 记录个数
        _jsonData[nowLevelPlayCountKey] = timeList.Count;
        for(int i = 0; i < timeList.Count; i++)
        {
            _jsonData[(i + 1).ToString()] = timeList[i];
        }

        return _jsonData;
    }

    /// <summary>
    /// 获取玩家玩所有关卡的总时间
    /// </summary>
    public static string GetPlayGameTotalTime()
    {
        // Sums every recorded attempt of every level, won or failed, and formats it like the
        // best-score total; a sum of 0 gives an empty string.
        string timeStr = string.Empty;

        int _timeValue = 0;
        if (playerTotalTimeDic.Count > 0)
        {
            foreach (KeyValuePair<int, List<int>> _item in playerTotalTimeDic)
            {
                foreach (int playTime in _item.Value)
                {
                    _timeValue += playTime;
                }
            }
        }

        if (_timeValue > 0)
        {

            int _hourValue = 0;
            int _minuteValue = 0;
            int _secondValue = 0;

            _hourValue = _timeValue / 3600;
            int _remainTimeValue = (_timeValue - (_hourValue * 3600));
            _minuteValue = _remainTimeValue / 60;
            _remainTimeValue -= _minuteValue * 60;

            _secondValue = _remainTimeValue;

            timeStr = string.Format("{0}:{1}:{2}", _hourValue.ToString("00"), _minuteValue.ToString("00"), _secondValue.ToString("00"));
        }

        return timeStr;
    }

    /// <summary>
    ///  获取玩家当前总游戏时间(以秒为单位)
    /// </summary>
    /// <param name="firstPassAllLevelFlag">是否第一次通关所有关卡标记</param>
    private static void GetPlayerGameTotalTimeInfo(bool firstPassAllLevelFlag = false)
    {
        // Same summation as GetPlayGameTotalTime, but the raw seconds are sent to AchievementLogic
        // instead of being formatted.
        try
        {
            int _timeValue = 0;
            if (playerTotalTimeDic.Count > 0)
            {
                foreach (KeyValuePair<int, List<int>> _item in playerTotalTimeDic)
                {
                    foreach (int playTime in _item.Value)
                    {
                        _timeValue += playTime;
                    }
                }
            }

            // 判断是否第一次通关所有关卡
            if(firstPassAllLevelFlag)
            {
                // Reached with true from SavePlayerPassAllLevelInfo. Calls from
                // SavePlayerTotalTimeInfo take the other branch and update the running game time.
                AchievementLogic.SetFirstPassAllTime(_timeValue);
            }
            else
            {
                // 记录玩家总游戏时间(以秒为单位)
                AchievementLogic.SetGameTime(_timeValue);
            }
        }
        catch (Exception ex)
        {
            Debug.LogErrorFormat("[Exception]GetPlayerGameTotalTimeInfo ex:{0}", ex.Message);
        }
    }
    #endregion


    #region 音效相关
    /// <summary>
    /// 得到音量百分比
    /// </summary>
    private static void GetAudioValue()
    {
        // Saved volumes default to 1 and are stored in the public fields, then pushed to the
        // cached objects. This runs from FindAllAudioSource after it has filled the lists; the
        // effect list is cleared and refilled by tag on each call.
        audioValue = PlayerPrefs.GetFloat(GameConst.gameAudioKey, 1);
        musicValue = PlayerPrefs.GetFloat(GameConst.gameMusicKey, 1);

        // 改变音乐音量
        ChangeMusicValue(musicValue);
        // 改变音效音量
        ChangeAudioValue(audioValue);
    }

    /// <summary>
    /// 查找场景中的音效对象
    /// </summary>
    public static void FindAllAudioSource()
    {
        // 清空场景中的播放对象
        audioObjList.Clear();

        // 添加指定音效类型的场景音效对象
        for (int i = 0; i < audioObjKey.Length; i++)
        {
            // 缓存音量对象
            audioObjList.AddRange(GameObject.FindGameObjectsWithTag(audioObjKey[i]));
        }

        // 判断是否还未得到了音乐集
        if (musicObjList.Count <= 0)
        {
            // 存储场景中播放背景音乐的对象
            for (int i = 0; i < musicObjKey.Length; i++)
            {
                // 查找每个关卡中的背景音乐
                musicObjList.AddRange(GameObject.FindGameObjectsWithTag(musicObjKey[i]));
            }
        }

        // 得到音量百分比
        GetAudioValue();
    }

    /// <summary>
    /// 改变音效值
    /// </summary>
    /// <param name="value">百分比值</param>
    public static void ChangeAudioValue(float value)
    {
        // Sets the same volume on every cached effect object that has an AudioSource and skips
        // those without one; the value is not saved here.
        try
        {
            // 判断是否有播放中的音频
            if (audioObjList.Count > 0)
            {
                foreach (GameObject obj in audioObjList)
                {
                    // 判断是否有音频组件
                    if (obj.GetComponent<AudioSource>() != null)
                    {
                        // 修改音频音量
                        obj.GetComponent<AudioSource>().volume = value;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogFormat("[Exception]ChangeAudioValue ex:{0}", ex.Message);
        }
    }

    /// <summary>
    /// 改变背景音乐值
    /// </summary>
    /// <param name="value">百分比值</param>
    public static void ChangeMusicValue(float value)
    {
        // Same as ChangeAudioValue, but for the music list. FindAllAudioSource fills that list
        // only while it is empty.
        try
        {
            // 判断是否有音频播放组件
            if (musicObjList.Count > 0)
            {
                // 循环得到背景音乐的事例播放音频对象
                foreach (GameObject instance in musicObjList)
                {
                    // 判断是否有音频播放组件
                    if (instance.GetComponent<AudioSource>() != null)
                    {
                        // 保存背景音乐值
                        instance.GetComponent<AudioSource>().volume = value;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogFormat("[Exception]ChangeMusicValue ex:{0}", ex.Message);
        }
    }
    #endregion


    #region UI界面按钮事件
    /// <summary>
    /// 点击按钮音效
    /// </summary>
    public static void PlayClickAudio()
    {
        // Delegates to the LevelChange singleton, which must therefore exist in the scene when a
        // button calls this.
        LevelChange.Instance.PlayUIAudio();
    }
    #endregion
}
