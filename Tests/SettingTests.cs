using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingTests
{
    private static string Sprite(Play play, string item) => play.Get<Image>(item).sprite.name;

    [Fact]
    public void OpenPanelStopsGearClicksUntilClosed()
    {
        Play play = Play.Saved(2, 3);
        PlayerPrefs.SetFloat("GameMusicValue", 0.5f);
        play.Do("wait 2", "click SettingButton", "click ToggleLevel", "click ToggleSetting", "click Gear1");
        Assert.Equal(0.5f, play.Get<Slider>("MusicSlider").value);
        Assert.Equal(1, play.Get<Slider>("AudioSlider").value);
        Assert.Equal("selected", Sprite(play, "2"));
        Assert.False(play.Get<GearManager>("Gear1").GetRotateFlag);
        play.Do("click Close", "click Gear1");
        Assert.Null(play.Find("Setting"));
        Assert.True(play.Get<GearManager>("Gear1").GetRotateFlag);
    }

    [Fact]
    public void TabsShowTheirAreasAndColourTheirLabels()
    {
        Play play = new Play().Do("wait 2", "click SettingButton");
        foreach (string tab in new[] { "Level", "Setting", "Contect" })
        {
            play.Do("click Toggle" + tab);
            Assert.NotNull(play.Find(tab + "Area"));
            Assert.Equal(0.86f, play.Find("Toggle" + tab).transform.Find("Label").GetComponent<Text>().color.r);
        }
        play.Do("click ToggleUrl");
        Assert.Null(play.Find("UrlArea"));
        Assert.Equal(0.6f, play.Find("ToggleUrl").transform.Find("Label").GetComponent<Text>().color.r);
        Assert.Equal(4, play.Count(@"LevelUI\(Clone\) plays click"));
    }

    [Fact]
    public void LevelSelectJumpsOnlyToUnlockedLevels()
    {
        Play play = Play.Saved(2, 3).Do("wait 2", "click SettingButton", "click ToggleLevel");
        Assert.Equal(Enumerable.Range(1, 15).Select(i => i.ToString()), play.Find("LevelGrid").transform.Cast<Transform>().Select(t => t.gameObject.name));
        Assert.Equal(new[] { "unlocked", "selected", "unlocked", "locked" }, new[] { Sprite(play, "1"), Sprite(play, "2"), Sprite(play, "3"), Sprite(play, "4") });
        play.Do("click 4");
        Assert.Equal("selected", Sprite(play, "2"));
        play.Do("click Jump");
        Assert.NotNull(play.Find("Setting"));
        play.Do("click 3");
        Assert.Equal(new[] { "unlocked", "selected" }, new[] { Sprite(play, "2"), Sprite(play, "3") });
        play.Do("click Jump", "wait 2");
        Assert.Null(play.Find("Setting"));
        Assert.False(GameInfo.settingUIOpenFlag);
        Assert.NotNull(play.Find("Light3"));

        play = Play.Saved(5, 6).Do("wait 2", "click SettingButton", "click ToggleLevel", "click Jump", "wait 2");
        Assert.Null(play.Find("Setting"));
        Assert.Equal(5, GameInfo.levelValue);
    }

    [Fact]
    public void VolumesAreAppliedAndKept()
    {
        Play play = new Play().Do("wait 2", "click SettingButton", "click ToggleSetting", "slide MusicSlider 0.5", "slide AudioSlider 0.25");
        Assert.Equal(0.5f, play.Get<AudioSource>("BGSound").volume);
        Assert.Equal(0.5f, play.Get<AudioSource>("BGRandomSound").volume);
        Assert.Equal(0.25f, play.Get<AudioSource>("Gear1").volume);
        Assert.Equal(0.25f, play.Get<AudioSource>("WinOrFailSound").volume);
        play = play.Again().Do("wait 2");
        Assert.Equal(0.5f, play.Get<AudioSource>("BGSound").volume);
        Assert.Equal(0.25f, play.Get<AudioSource>("LevelUI(Clone)").volume);
    }
}
