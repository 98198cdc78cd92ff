using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WalkTests
{
    [Fact]
    public void ArrowKeysWalkOnTheHalfGridUntilAWall()
    {
        Play.Scene(GameScene.Entrance);
        Play.Hold(10, KeyCode.RightArrow, KeyCode.UpArrow);
        Vector3 p = Play.Player.transform.position;
        Assert.Equal(4.0f, p.y);
        Assert.Equal(39.49f + 9 * 0.08f, p.x, 3);
        Assert.Equal(Direction.RIGHT, GameController.instance.facingDirection);
        Play.Hold(60, KeyCode.DownArrow);
        Assert.Equal(40.5f, Play.Player.transform.position.x);
        Assert.Equal(1.9f, Play.Player.transform.position.y, 3);
        Assert.Equal(Direction.DOWN, GameController.instance.facingDirection);
    }
}
