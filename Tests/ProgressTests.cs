/*
 * Checks what the save carries from one run to the next (level, highest unlocked level, best and
 * total times, win count) and when the pass-all flag is set; it also checks that saves with level
 * gaps or a stale pass-all flag still load.
 */
using PlatformServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressLastsFromOneRunToTheNext()
    {
        // Winning levels 1 and 2 leaves level 3 as both the current and the highest unlocked
        // level.
        Play play = new Play().Do("wait 2.2", "click Gear1", "wait 3.6", "click Gear1", "wait 3.5");
        string bestTime = GameInfo.GetPlayerPassAllLevelBestScore(), playTime = GameInfo.GetPlayGameTotalTime();
        Assert.Equal("00:00:02", bestTime);

        play = play.Again().Do("wait 0.1");
        Assert.Equal("3", play.Get<Text>("LevelText").text);
        Assert.Equal(3, GameInfo.playerMaxActivedLevelValue);
        Assert.Equal(bestTime, GameInfo.GetPlayerPassAllLevelBestScore());
        Assert.Equal(playTime, GameInfo.GetPlayGameTotalTime());
        play.Do("wait 2", "click Gear1");
        // Play clears Achievements.stats, so a WinCount of 3 here counts the two saved wins plus
        // this one.
        Assert.Equal(3, Achievements.stats["WinCount"]);
    }

    [Fact]
    public void PassAllFlagTurnsTrueOnlyWhenLevel15IsWon()
    {
        Play play = new Play().Do("wait 2");
        Assert.False(GameInfo.playerPassAllLevelFlag);
        Assert.Null(play.Find("Back"));
        Assert.Null(play.Find("Next"));

        // Level 15's power gear is Gear5, its fifth part; the flag is set only after the win plays
        // out, not at the click.
        play = Play.Saved(15, 15).Do("wait 2", "click Gear5");
        Assert.False(GameInfo.playerPassAllLevelFlag);
        play.Do("wait 3");
        Assert.True(GameInfo.playerPassAllLevelFlag);
        Assert.Equal(1, PlayerPrefs.GetInt("GearPlayerPassAllLevel", 0));
        Assert.True(Achievements.stats.ContainsKey("FirstPassAllTime"));
        play.Do("wait 2", "click Next", "wait 2");
        Assert.Equal(1, GameInfo.levelValue);
        Assert.NotNull(play.Find("Back"));
    }

    /// <summary>The thanks screen on a save that has passed all levels, with these saved times.</summary>
    private static Play Thanks(string bestScore, string totalTime)
    {
        Play play = Play.Saved(0, 15, 1);
        PlayerPrefs.SetString("GearPlayerBestScore", bestScore);
        PlayerPrefs.SetString("GearPlayerTotalTime", totalTime);
        // Again starts a new run that reads the times just written.
        return play.Again().Do("wait 2");
    }

    [Fact]
    public void ThanksScreenShowsTheSummedTimes()
    {
        // The best times 3600 + 125 = 3725 s give 01:02:05, and the play times 3000 + 725 give the
        // same sum.
        Play play = Thanks("{\"passLevelValue\":2,\"1\":3600,\"2\":125}", "{\"passLevelValue\":1,\"1\":{\"nowLevelPlayCount\":2,\"1\":3000,\"2\":725}}");
        Assert.Equal("01:02:05", play.Get<Text>("ThanksScore").text);
        Assert.Equal("01:02:05", play.Get<Text>("ThanksTotalTime").text);

        play = Play.Saved(0, 15, 1).Do("wait 2");
        Assert.Equal("Best time", play.Get<Text>("ThanksScore").text);
        Assert.Equal("Play time", play.Get<Text>("ThanksTotalTime").text);
    }

    [Fact]
    public void SavesWithLevelGapsOrAStalePassAllFlagLoadAsSaved()
    {
        // Only levels 2 and 5 appear: 100 + 25 = 125 s gives 00:02:05, and 30 + 12 = 42 s gives
        // 00:00:42.
        Play play = Thanks("{\"passLevelValue\":2,\"2\":100,\"5\":25}", "{\"passLevelValue\":1,\"5\":{\"nowLevelPlayCount\":2,\"1\":30,\"2\":12}}");
        Assert.Equal(0, play.Count(@"\[Exception\]GameInfo"));
        Assert.Equal("00:02:05", play.Get<Text>("ThanksScore").text);
        Assert.Equal("00:00:42", play.Get<Text>("ThanksTotalTime").text);

        // Jumping to level 5 and winning it, then letting the rack level 6 win by itself, writes
        // entries for both levels.
        play = new Play().Do("wait 2", "type LevelInput 5", "click Restart", "wait 2", "click Gear1", "wait 4");
        play.Again().Do("wait 5");
        foreach (string key in new[] { "GearPlayerBestScore", "GearPlayerTotalTime" })
        {
            Assert.Contains("\"5\":", PlayerPrefs.GetString(key, ""));
            Assert.Contains("\"6\":", PlayerPrefs.GetString(key, ""));
        }

        // A pass-all flag saved with only level 1 unlocked is reset to 0, and no Back button
        // appears.
        play = Play.Saved(1, 1, 1).Do("wait 2");
        Assert.Null(play.Find("Back"));
        Assert.Equal(0, PlayerPrefs.GetInt("GearPlayerPassAllLevel", 1));
    }
}
