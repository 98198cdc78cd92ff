/*
 * Checks two effects: a shaker under the main camera keeps its offset at the shake radius and then
 * returns to zero, and a ball controller gains speed from the arrow keys and calls each collision
 * callback on a wall hit.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    [Fact]
    public void ScreenShakeJitsWithinItsRadiusThenSettles()
    {
        Play.Scene();
        GameObject shaker = GameScene.Make("Shaker", Camera.main.transform, 0, 0);
        shaker.AddComponent<ScreenShakeEffect>();
        Play.Hold(1);
        ScreenShakeEffect.Shake(0.5f, 0.3f);
        for (int frame = 0; frame < 20; frame++)
        {
            Assert.InRange(shaker.transform.localPosition.magnitude, 0.29f, 0.31f);
            Play.Hold(1);
        }
        Play.Hold(10);
        Assert.Equal(Vector3.zero, shaker.transform.localPosition);
    }

    [Fact]
    public void TheBallSpeedsUpWithTheAxesAndCallsBackOnHits()
    {
        Play.Scene(GameScene.Entrance);
        GameObject ball = GameScene.Box(GameScene.Make("Ball", null, 36, 6), 0.5f, 0.5f, false);
        ball.AddComponent<Rigidbody>();
        ZALVATOFunBallController controller = ball.AddComponent<ZALVATOFunBallController>();
        controller.acceleration = 20;
        int hits = 0;
        controller.collision_callbacks.Add(c => hits++);
        controller.collision_callbacks.Add(c => Assert.Equal("wall", c.gameObject.tag));
        Play.Hold(10, KeyCode.RightArrow);
        // Ten frames of 0.02 s at acceleration 20 give 20 × 0.2 = 4 units per second from rest.
        Assert.Equal(4f, ball.GetComponent<Rigidbody>().velocity.x, 2);
        Assert.True(Play.Until(() => hits == 1, 200));
    }
}
