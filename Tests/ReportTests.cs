/*
 * Checks the analytics events and achievement stats the game reports: level start, finish and new
 * level, the piracy notice and its store buttons, each opening of the setting panel, and the win,
 * fail and time counts.
 */
using System.Linq;
using PlatformServices;
using UnityEngine;
using Xunit;

public class ReportTests
{
    [Fact]
    public void PlayingALevelReportsItsStartFinishAndNewLevel()
    {
        // Only events containing "Level" are compared, and in order.
        new Play().Do("wait 2", "click Gear1", "wait 1");
        Assert.Equal(SDKConst.GameName, Analytics.appName);
        Assert.Equal(new[] { "StartLevel level=1", "FinishLevel level=1", "SetUserLevel level=2" },
            Analytics.events.Where(e => e.Contains("Level")));
    }

    [Fact]
    public void OriginalNoticeReportsPiracyAndOpensTheStores()
    {
        Play play = new Play().Do("wait 2");
        // The piracy event carries the app's identifier and version.
        Assert.Contains("piracy package=" + Application.identifier + ",version=" + Application.version, Analytics.events);
        Assert.Contains("ShowOriginalUI", Analytics.events);
        play.Do("click Steam", "click AppStore", "click GooglePlay", "click TapTap");
        Assert.Equal(new[] { "JumpToSteam", "JumpToAppstore", "JumpToGoogle", "JumpToTapTap" }, Analytics.events.Where(e => e.StartsWith("Jump")));
        Assert.Equal(1, play.Count("OpenURL https://store.steampowered.com/app/1054770/Gear/"));
        Assert.Equal(1, play.Count("OpenURL https://apps.apple.com/cn/app/id1438694210"));
        Assert.Equal(1, play.Count("OpenURL https://play.google.com/store/apps/details\\?id=com.peldetro.gear"));
        Assert.Equal(1, play.Count("OpenURL https://www.taptap.com/app/145358"));
        // Index 4 is past the four stores; it opens the first store's page again but logs no Jump
        // event.
        play.Get<Original>("Original").ClickToUrl(4);
        Assert.Equal(2, play.Count("OpenURL https://store.steampowered.com"));
        Assert.Equal(4, Analytics.events.Count(e => e.StartsWith("Jump")));
    }

    [Fact]
    public void SettingPanelReportsEachOpeningAndItsStoreLinks()
    {
        // Closing and reopening the panel reports ShowSettingUI a second time.
        Play play = new Play().Do("wait 2", "click SettingButton", "click Close", "click SettingButton");
        Assert.Equal(2, Analytics.events.Count(e => e == "ShowSettingUI"));
        play.Do("click SteamLink", "click AppStoreLink", "click GooglePlayLink", "click TapTapLink");
        Assert.Equal(new[] { "JumpToSteam", "JumpToAppstore", "JumpToGoogle", "JumpToTapTap" }, Analytics.events.Where(e => e.StartsWith("Jump")));
        Assert.Equal(1, play.Count("OpenURL https://www.taptap.com/app/145358"));
        // Index -1 acts like 4 above: it opens the first store's page and logs no Jump event.
        play.Get<Setting>("Setting").ClickToTurnTargetUrl(-1);
        Assert.Equal(2, play.Count("OpenURL https://store.steampowered.com"));
        Assert.Equal(4, Analytics.events.Count(e => e.StartsWith("Jump")));
    }

    [Fact]
    public void WinsFailsAndTimesReachTheAchievements()
    {
        // The three wins are level 1, level 2, and then level 1 again after restarting it through
        // the input field.
        Play play = new Play().Do("wait 2.2", "click Gear1", "wait 3.6", "click Gear1", "wait 3.5", "type LevelInput 1", "click Restart", "wait 2.2", "click Gear1", "wait 1");
        Assert.Equal(3, Achievements.stats["WinCount"]);
        Assert.Equal(3, Achievements.stats["GameTime"]);
        // Replaying level 1 does not unlock PassLevel_1 a second time.
        Assert.Equal(new[] { "PassLevel_1", "PassLevel_2" }, Achievements.unlocked);
        LevelManager.GetLevelManagerObj.GameFail();
        Assert.Equal(1, Achievements.stats["FailCount"]);
    }
}
