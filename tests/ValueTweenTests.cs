/*
 * Checks ValueTween timing and easing. Each test boots play and builds a tween by chaining Create,
 * Set, callbacks and StartTween. It then advances time with Player.Wait and checks the values the
 * callbacks recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ValueTweenTests {
    [Fact]
    public void ATweenRunsToItsEndThenCompletesOnceAndIsGone() {
        Play.Boot();
        List<float> values = new List<float>();
        int completed = 0;
        ValueTween tween = ValueTween.Create().Set(0, 10, 0.5f).SetOnUpdate(t => values.Add(t.value)).SetOnComplete(() => completed++).StartTween();
        // This is half of the 0.5 s duration, so the last reported value should sit near 5 of the
        // 0 to 10 range.
        Player.Wait(0.25f);
        Assert.InRange(values[values.Count - 1], 4.5f, 5.5f);
        // Total elapsed time is now 0.75 s, past the end, so the final update must land exactly on
        // 10.
        Player.Wait(0.5f);
        Assert.Equal(10, values[values.Count - 1]);
        Assert.Equal(1, completed);
        Assert.True(tween == null);
    }

    [Fact]
    public void AStoppedTweenNeitherUpdatesNorCompletes() {
        Play.Boot();
        int updates = 0, completed = 0;
        ValueTween tween = ValueTween.Create().Set(0, 1, 0.5f).SetOnUpdate(t => updates++).SetOnComplete(() => completed++).StartTween();
        Player.Wait(0.1f);
        int before = updates;
        // The tween stops after some updates. The next wait is long enough that a running tween
        // would have finished.
        tween.StopTween();
        Player.Wait(1);
        Assert.Equal(before, updates);
        Assert.Equal(0, completed);
        Assert.True(tween == null);
    }

    [Fact]
    public void AnEaseShapesTheWayButNotTheEnds() {
        Play.Boot();
        float eased = 0;
        ValueTween.Create().Set(0, 1, 1).SetEase(EasingFunction.EaseOutQuart).SetOnUpdate(t => eased = t.value).StartTween();
        Player.Wait(0.5f);
        // EaseOutQuart at half time gives 1 - 0.5^4 = 0.9375.
        Assert.Equal(0.9375f, eased, 2);
        Player.Wait(0.6f);
        Assert.Equal(1, eased);
        // EaseInOutQuad at 0.25 gives 2 × 0.25² = 0.125, and the curve mirrors this to 0.875 at
        // 0.75.
        Assert.Equal(0.125f, EasingFunction.EaseInOutQuad(0, 1, 0.25f), 4);
        Assert.Equal(0.875f, EasingFunction.EaseInOutQuad(0, 1, 0.75f), 4);
        Assert.Equal(0.25f, EasingFunction.EaseInQuad(0, 1, 0.5f), 4);
        Assert.Equal(0.75f, EasingFunction.EaseOutQuad(0, 1, 0.5f), 4);
    }
}
