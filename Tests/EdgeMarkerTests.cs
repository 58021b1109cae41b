/*
 * Runs the thanks screen on a save that has passed all levels and follows its marker round the 16
 * by 9 background, turning clockwise at each corner; once stopFlag is cleared, the marker holds
 * its place while its spin goes on.
 */
using UnityEngine;
using Xunit;

public class EdgeMarkerTests
{
    [Fact]
    public void MarkerSpinsAndRunsClockwiseRoundTheEdgesWhileSet()
    {
        Play play = Play.Saved(0, 15, 1).Do("wait 1.52", "wait 1");
        AutoAdsorptiontoEdge edge = play.Get<AutoAdsorptiontoEdge>("EdgeMarker");
        Transform marker = edge.transform;
        Assert.Equal(90, marker.eulerAngles.z, 1);
        Assert.Equal(AutoAdsorptiontoEdge.MoveDirType.right, edge.moveDir);
        Assert.Equal(4.5f, marker.position.y, 3);
        // The waits match 10 units a second: 1.6 s for a 16-unit edge and 0.9 s for a 9-unit one.
        play.Do("wait 1.6");
        Assert.Equal(AutoAdsorptiontoEdge.MoveDirType.down, edge.moveDir);
        Assert.Equal(8, marker.position.x, 3);
        play.Do("wait 0.9");
        Assert.Equal(AutoAdsorptiontoEdge.MoveDirType.left, edge.moveDir);
        Assert.Equal(-4.5f, marker.position.y, 3);
        play.Do("wait 1.6");
        Assert.Equal(AutoAdsorptiontoEdge.MoveDirType.up, edge.moveDir);
        Assert.Equal(-8, marker.position.x, 3);

        edge.stopFlag = false;
        Vector3 stopped = marker.position;
        float angle = marker.eulerAngles.z;
        play.Do("wait 0.5");
        Assert.Equal(stopped, marker.position);
        // A turn of 45 degrees in 0.5 s is 90 degrees a second; % 360 wraps the expected angle
        // past a full turn.
        Assert.Equal((angle + 45) % 360, marker.eulerAngles.z, 1);
    }
}
