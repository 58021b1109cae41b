using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheLevelFadesInAndLoadsItOnce()
    {
        Play play = new Play().Do("wait 0.1");
        Assert.Equal("1", play.Get<Text>("LevelText").text);
        Assert.InRange(play.Get<Image>("BGImage").color.a, 0.01f, 0.2f);
        play.Do("wait 1.3");
        Assert.Null(play.Find("Main Camera"));
        play.Do("wait 0.2", "click Restart", "wait 2");
        Assert.NotNull(play.Find("Gear1"));
        Assert.Single(Engine.Live(), o => o.name == "LevelUI(Clone)");
        Assert.Single(Engine.Live(), o => o.name == "AudioManager(Clone)");

        play = Play.Saved(0, 15, 1).Do("wait 0.1");
        Assert.Equal("Thanks", play.Get<Text>("LevelText").text);
        play.Do("wait 1.5");
        Assert.NotNull(play.Find("EdgeMarker"));
    }

    [Fact]
    public void LevelStartWidensTheCameraSetsTheUIAndShowsTheNotice()
    {
        Play play = new Play(screenSize: "1024x768");
        PlayerPrefs.SetFloat("GameMusicValue", 0.5f);
        PlayerPrefs.SetFloat("GameAudioValue", 0.25f);
        play.Do("wait 2");
        Assert.Equal(5 * (16f / 9) / (4f / 3), play.Get<Camera>("Main Camera").orthographicSize, 3);
        Assert.Null(play.Find("LevelText"));
        Assert.NotNull(play.Find("GameName"));
        Assert.NotNull(play.Find("Restart"));
        Assert.Null(play.Find("Next"));
        Assert.NotNull(play.Find("Original"));
        Assert.Equal(0.5f, play.Get<AudioSource>("BGSound").volume);
        Assert.Equal(0.25f, play.Get<AudioSource>("Gear1").volume);
        play.Do("wait 2");
        Assert.Null(play.Find("BGImage"));

        play = new Play().Do("wait 2");
        Assert.Equal(5, play.Get<Camera>("Main Camera").orthographicSize);
    }

    [Fact]
    public void ToHexStringGivesTwoLowercaseDigitsAByte()
    {
        Assert.Equal("ff0a", LoadLevel.ToHexString(new byte[] { unchecked((byte)-1), 10 }));
        Assert.Equal("", LoadLevel.ToHexString(new byte[0]));
        Assert.Null(LoadLevel.ToHexString(null));
    }

    [Fact]
    public void LevelButtonsMoveBetweenLevelsWithTheClickSound()
    {
        Play play = Play.Saved(15, 15, 1).Do("wait 2", "click Next", "wait 2");
        Assert.Equal(0, GameInfo.levelValue);
        Assert.NotNull(play.Find("ThanksScore"));
        play.Do("click Back", "wait 2");
        Assert.Equal(15, PlayerPrefs.GetInt("GearPlayerNowLevel", -1));
        Assert.NotNull(play.Find("Rack1"));
        play.Do("type LevelInput x");
        Assert.Equal(1, play.Count(@"\[Exception\] System.FormatException"));
        Assert.Equal(15, GameInfo.levelValue);
        play.Do("type LevelInput 3", "click Next", "wait 2");
        Assert.NotNull(play.Find("Light4"));
        Assert.Equal(3, play.Count(@"LevelUI\(Clone\) plays click"));
        play.Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MusicPlaysTheLongTrackAndARandomClipWhenQuiet()
    {
        Play play = new Play().Do("wait 1.5");
        Assert.Equal(1, play.Count("BGSound plays long0"));
        Assert.Equal(1, play.Count("BGRandomSound plays random0_"));
        play.Do("wait 8");
        Assert.Equal(2, play.Count("BGRandomSound plays random0_"));

        foreach ((int seed, string track) in new[] { (0, "long1"), (1, "long0") })
        {
            play = Play.Saved(11, 11);
            UnityEngine.Random.InitState(seed);
            Assert.Equal(1, play.Do("wait 0.2").Count("BGSound plays " + track));
        }
    }

    [Fact]
    public void WinOrFailSoundStopsOnlyForTheOtherResult()
    {
        Play play = new Play().Do("wait 2");
        WinOrFailSoundManager sound = play.Get<WinOrFailSoundManager>("WinOrFailSound");
        sound.PlayFailOrWinAudio(true);
        sound.PlayFailOrWinAudio(true);
        Assert.Equal(1, play.Count("plays win"));
        sound.PlayFailOrWinAudio(false);
        Assert.Equal(1, play.Count("plays fail"));
        Assert.Equal("fail", play.Get<AudioSource>("WinOrFailSound").clip.name);
    }

    [Fact]
    public void ResetButtonClearsEverySavedValue()
    {
        Play play = new Play().Do("wait 2", "click Gear1", "wait 3");
        Assert.Equal(2, PlayerPrefs.GetInt("GearPlayerNowLevel", 0));
        play.Do("click Reset");
        Assert.Equal(-1, PlayerPrefs.GetInt("GearPlayerNowLevel", -1));
        Assert.Equal("", PlayerPrefs.GetString("GearPlayerBestScore", ""));
        Assert.Equal("1", play.Again().Do("wait 0.1").Get<Text>("LevelText").text);
    }
}
