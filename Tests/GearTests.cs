/*
 * Drives gears through saved and made-up layouts and checks their speed and direction, their
 * sounds, how free gears pick up and drop their drivers, and how racks turn the gears they pass.
 */
using UnityEngine;
using Xunit;

public class GearTests
{
    /// <summary>
    /// The change is brought into the range 0 to 360: going from 350 to 80 gives -270 % 360 = -270,
    /// and adding 360 and taking % 360 gives 90.
    /// </summary>
    private static float Turned(Play play, string gear, float before) => ((play.Angle(gear) - before) % 360 + 360) % 360;

    [Fact]
    public void ClickedPowerGearTurnsWithItsSounds()
    {
        // Level 8's Gear1 is a small power gear; a second click plays no new press sound and does
        // not end the level.
        Play play = Play.Saved(8, 8).Do("wait 2", "click Gear1");
        Assert.Equal(1, play.Count("Gear1 plays press"));
        Assert.Equal(1, play.Count("Gear1 plays release"));
        float before = play.Angle("Gear1");
        play.Do("wait 1");
        Assert.Equal(90, Turned(play, "Gear1", before), 1);
        play.Do("click Gear1");
        Assert.Equal(1, play.Count("Gear1 plays press"));
        Assert.Equal(GameInfo.GameState.Normal, GameInfo.nowGameState);
    }

    [Fact]
    public void PowerGearsTurnBySizeAndDirectionOnlyWhileNormal()
    {
        // The light at (30, 30) keeps this level unwon. Big gears turn at half the speed of small
        // ones, C gears turn the other way (270 is -90 and 315 is -45), and the A gear turns with
        // no click and plays no sound.
        Play play = new Play().Layout("P b 0 0 | C s 5 0 | C b 10 0 | A s 15 0 | L 30 30").Do("wait 2", "click Gear1", "click Gear2", "click Gear3", "click Gear4");
        Assert.Equal(0, play.Count("Gear4 plays"));
        float[] before = { play.Angle("Gear1"), play.Angle("Gear2"), play.Angle("Gear3"), play.Angle("Gear4") };
        play.Do("wait 1");
        Assert.Equal(45, Turned(play, "Gear1", before[0]), 1);
        Assert.Equal(270, Turned(play, "Gear2", before[1]), 1);
        Assert.Equal(315, Turned(play, "Gear3", before[2]), 1);
        Assert.Equal(90, Turned(play, "Gear4", before[3]), 1);
        // Once the state leaves Normal, the power gears stop.
        GameInfo.ChangeGameState(GameInfo.GameState.Win);
        before[0] = play.Angle("Gear1");
        play.Do("wait 1");
        Assert.Equal(before[0], play.Angle("Gear1"));
    }

    [Fact]
    public void FreeGearsTurnAgainstTheirDriverAndStopWithIt()
    {
        // Gear2 meshes with the driver and Gear3 with Gear2; each turns against the gear before
        // it, and the big one at half speed, giving -90 and then 45.
        Play play = new Play().Layout("P s 0 0 | F s 1 0 | F b 2.5 0 | L 30 30").Do("wait 2", "click Gear1", "wait 0.1");
        GearManager first = play.Get<GearManager>("Gear2"), second = play.Get<GearManager>("Gear3");
        Assert.True(first.GetRotateFlag && second.GetRotateFlag);
        Assert.Equal(-90, first.GetRotateAngle);
        Assert.Equal(45, second.GetRotateAngle);
        Assert.Contains(play.Find("Gear3"), first.passiveObjList);
        // Moving Gear3 out of reach stops it and empties Gear2's list; moving it back starts it
        // again, and moving the driver away stops both.
        play.Find("Gear3").transform.position = new Vector3(2.5f, 20, 0);
        play.Do("wait 0.1");
        Assert.False(second.GetRotateFlag);
        Assert.Empty(first.passiveObjList);
        play.Find("Gear3").transform.position = new Vector3(2.5f, 0, 0);
        play.Do("wait 0.1");
        Assert.True(second.GetRotateFlag);
        play.Find("Gear1").transform.position = new Vector3(-20, 0, 0);
        play.Do("wait 0.2");
        Assert.False(first.GetRotateFlag || second.GetRotateFlag);
        Assert.Empty(first.passiveObjList);
    }

    [Fact]
    public void RackTurnsTheFreeGearBesideItToLightTheLevel()
    {
        // Level 6 has no power gear, so only the rack can turn Gear2 and light the level.
        Play play = Play.Saved(6, 6).Do("wait 3.5");
        Assert.Equal(GameInfo.GameState.Win, GameInfo.nowGameState);
        Assert.True(play.Get<GearManager>("Gear2").GetRotateAngle < 0);
    }

    [Fact]
    public void RackDirectionAndSideSetTheTurnAndLeavingStopsIt()
    {
        // Each rack passes its own gear: up on its right, up on its left, down on its right, left above, right below.
        Play play = new Play().Layout("R up 0.9 -2 | F s 0 0 | R up 9.1 -2 | F s 10 0 | R down 20.9 2 | F s 20 0 | "
            + "R left 32 10.9 | F s 30 10 | R right 38 9.1 | F s 40 10 | L 60 60").Do("wait 3.5");
        float[] expected = { 90, -90, -90, 90, 90 };
        for (int i = 0; i < expected.Length; i++)
        {
            // Each rack comes just before its gear, so the gears are Gear2, Gear4 and so on up to
            // Gear10.
            GearManager gear = play.Get<GearManager>("Gear" + (2 * i + 2));
            Assert.True(gear.GetRotateFlag);
            Assert.Equal(expected[i], gear.GetRotateAngle);
        }
        play.Get<RackManager>("Rack1").moveFlag = false;
        play.Do("wait 0.1");
        Assert.False(play.Get<GearManager>("Gear2").GetRotateFlag);
        // Gear4 stops although its rack was never halted, because the rack moves on past it; in
        // the Fail state, Rack3 no longer moves.
        play.Do("wait 1");
        Assert.False(play.Get<GearManager>("Gear4").GetRotateFlag);
        GameInfo.ChangeGameState(GameInfo.GameState.Fail);
        Vector3 rack = play.Find("Rack3").transform.position;
        play.Do("wait 1");
        Assert.Equal(rack, play.Find("Rack3").transform.position);
    }
}
