/*
 * Resets the engine in each test, builds bare objects carrying one effect component, then steps
 * frames and checks the transform, scale, anchored position or velocity that the component
 * changes.
 */
using System.Collections.Generic;
using Script;
using UnityEngine;
using Xunit;

/// <summary>The effects, the sliding panel and the ball, each on its own object.</summary>
public class EffectTests
{
    [Fact]
    public void ScreenShakeMovesTheFirstInstanceWithinRadiusThenBackToZero()
    {
        Engine.Reset();
        var camera = Dungeon.Make("Camera", Dungeon.Make("Rig", null, 5, 5).transform, 0, 0);
        camera.AddComponent<ScreenShakeEffect>();
        var other = Dungeon.Make("Other", null, 0, 0);
        other.AddComponent<ScreenShakeEffect>();
        Engine.Step();
        // One step is enough for the second ScreenShakeEffect to lose its component, which leaves
        // the camera's instance as the one Shake acts on.
        Assert.Null(other.GetComponent<ScreenShakeEffect>());
        ScreenShakeEffect.Shake(0.5f, 0.3f);
        // Shake(0.5, 0.3) lasts 0.5 s, or 30 frames at 60 per second: for 29 frames the offset
        // from the rig stays nonzero and within the 0.3 radius, and the 30th step puts it back at
        // zero.
        for (int i = 0; i < 29; i++)
        {
            var offset = camera.transform.localPosition;
            Assert.InRange(Vector3.Distance(offset, Vector3.zero), 0.01f, 0.3001f);
            Engine.Step();
        }
        Engine.Step();
        Assert.Equal(Vector3.zero, camera.transform.localPosition);
    }

    [Fact]
    public void FireFlipsItsXScaleEveryFlipTime()
    {
        Engine.Reset();
        var flame = Dungeon.Make("Flame", null, 0, 0);
        flame.AddComponent<FireFlip>();
        Game.Do("wait 11");
        Assert.Equal(1, flame.transform.localScale.x);
        // The first flip falls between frames 11 and 13, and the next between frames 13 and 25.
        Game.Do("wait 2");
        Assert.Equal(-1, flame.transform.localScale.x);
        Game.Do("wait 12");
        Assert.Equal(1, flame.transform.localScale.x);
    }

    [Fact]
    public void SpaceSlidesThePanelOutAndBack()
    {
        Engine.Reset();
        var panel = new GameObject("Panel");
        var rect = panel.AddComponent<RectTransform>();
        panel.AddComponent<LerpToDesiredUIPosition>();
        Game.Do("Space");
        Assert.Equal(-27.2f, rect.anchoredPosition.x, 3);
        Game.Do("wait 1");
        // The panel eases a tenth of the way per frame toward -272: first -27.2, then -27.2 - 0.1
        // × 244.8 = -51.68. A second Space sends the target back to 0, so the next frame keeps 0.9
        // of the offset.
        Assert.Equal(-27.2f - 244.8f * 0.1f, rect.anchoredPosition.x, 3);
        Game.Do("Space");
        Assert.Equal(-51.68f * 0.9f, rect.anchoredPosition.x, 3);
    }

    [Fact]
    public void BallAcceleratesWithTheAxesInItsPlaneAndCallsBackOnCollision()
    {
        Engine.Reset();
        var ball = Dungeon.Make("Ball", null, 0, 0);
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        var controller = ball.AddComponent<ZALVATOFunBallController>();
        controller.acceleration = 60;
        var calls = new List<string>();
        controller.collision_callbacks.Add(c => calls.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => calls.Add("second " + c.gameObject.name));
        Dungeon.Make("Wall", null, 4, 0).AddComponent<BoxCollider>();
        body.velocity = new Vector3(0, 0, 5);
        Game.Do("Right 10");
        // An acceleration of 60 over 10 frames of 1/60 s gives an x velocity of 10, while the
        // position's z stays 0 despite the z velocity of 5.
        Assert.Equal((10f, 0f), (body.velocity.x, ball.transform.position.z));
        Assert.Empty(calls);
        Game.Do("Right 10");
        Assert.Equal(new[] { "first Wall", "second Wall" }, calls);
    }
}
