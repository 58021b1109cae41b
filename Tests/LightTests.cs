/*
 * Checks how levels end: a win saves progress and loads the next level, a light that goes dark
 * blocks the win, a fail zooms the camera in and reloads, and a light line must finish its move
 * before its light counts.
 */
using PlatformServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LightTests
{
    [Fact]
    public void WinningALevelRecordsItAndBringsUpTheNext()
    {
        // A fresh save starts on level 1, where one click lights its only light.
        Play play = new Play().Do("wait 2.2", "click Gear1");
        Assert.Equal(GameInfo.GameState.Win, GameInfo.nowGameState);
        play.Do("wait 0.5");
        Assert.Equal(2, GameInfo.levelValue);
        Assert.Equal(2, PlayerPrefs.GetInt("GearPlayerMaxActivedLevel", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("GearPlayerNowLevel", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("GearPlayerWinCount", 0));
        Assert.Equal("{\"passLevelValue\":1,\"1\":1}", PlayerPrefs.GetString("GearPlayerBestScore", ""));
        Assert.Equal(1, play.Count("WinOrFailSound plays win"));
        play.Do("wait 0.1");
        Assert.InRange(play.Get<Image>("BGImage").color.a, 0.07f, 0.09f);
        play.Do("wait 3");
        // Level 2's light is its third part, Light3.
        Assert.NotNull(play.Find("Light3"));
    }

    [Fact]
    public void ALightThatGoesOffLeavesTheLevelUnwon()
    {
        // In level 8, Gear1 drives the light at -0.8; with Gear1 moved away, clicking Gear3 lights
        // only the other light.
        Play play = Play.Saved(8, 8).Do("wait 2", "click Gear1", "wait 0.1");
        play.Find("Gear1").transform.position = new Vector3(-20, 0, 0);
        play.Do("wait 0.1", "click Gear3", "wait 1");
        Assert.Equal(GameInfo.GameState.Normal, GameInfo.nowGameState);
        play.Find("Gear1").transform.position = Vector3.zero;
        play.Do("wait 0.1");
        Assert.Equal(GameInfo.GameState.Win, GameInfo.nowGameState);
    }

    [Fact]
    public void LosingALevelZoomsInAndReloadsIt()
    {
        Play play = new Play().Do("wait 2");
        LevelManager.GetLevelManagerObj.GameFail();
        Assert.Equal(GameInfo.GameState.Fail, GameInfo.nowGameState);
        Assert.Equal(1, PlayerPrefs.GetInt("GearPlayerFailCount", 0));
        Assert.Equal(1, play.Count("WinOrFailSound plays fail"));
        Assert.Contains("FailLevel level=1", Analytics.events);
        play.Do("wait 2");
        Assert.InRange(play.Get<Camera>("Main Camera").orthographicSize, 4, 4.3f);
        play.Do("wait 3");
        Assert.Equal(1, GameInfo.levelValue);
        // The reload shows as a second "[scene] Level_1" line in the log.
        Assert.Equal(2, play.Count(@"\[scene\] Level_1"));
    }

    [Fact]
    public void LightLineMovesToItsMidpointThenTheLightReports()
    {
        Play play = Play.Saved(7, 7).Do("wait 2", "click Gear1", "wait 1");
        Assert.Equal(GameInfo.GameState.Normal, GameInfo.nowGameState);
        play.Do("wait 1");
        LightLineMove line = play.Get<LightLineMove>("LightLine2");
        Assert.True(line.GetLineMoveFinishFlag);
        // The light line stops at (0.8, 1), halfway from its light at (0.8, 0) to its target at
        // (0.8, 2).
        Assert.Equal(0, Vector2.Distance(line.transform.position, new Vector2(0.8f, 1)), 1);
        Assert.Equal(GameInfo.GameState.Win, GameInfo.nowGameState);
        Assert.Equal(1, play.Count("FinishLevel level=7"));
    }
}
