/*
 * Plays the omikuji prefab with the rest of the game scene deactivated, running frames until its
 * Done stream fires. It checks the shake sounds, when the result appears and the final transforms.
 * The other tests drive RxTween lerp tweens over a plain float: the start delay, eased progress,
 * pausing by time scale, disposal from a subscriber and disposal of the target.
 */
using System.Collections.Generic;
using System.Linq;
using RxTween;
using UniRx;
using UnityEngine;
using Xunit;

public class OmikujiTests : TestBase
{
    static OmikujiAnimator Draw(OmikujiResultType type)
    {
        GameScene.Build();
        // Deactivating managers, UI root and tutorial leaves only the new omikuji running.
        foreach (var g in new[] { GameScene.managers, GameScene.uiRoot.gameObject, GameScene.tutorialManager.gameObject }) g.SetActive(false);
        var o = ((GameObject)Object.Instantiate(GameScene.omikuji)).GetComponent<OmikujiAnimator>();
        o.resultType = type;
        return o;
    }

    /// <summary>
    /// Lists the four result objects so the test can check that only the one matching resultType is
    /// active.
    /// </summary>
    static GameObject[] Results(OmikujiAnimator o) { return new[] { o.resultVerGood, o.resultGood, o.resultBad, o.resultCat }; }

    // The box rises, turns and shakes with five sounds, the bar comes out, the result shows 0.8 s later and Done fires 2 s after that.
    [Fact]
    public void DrawRevealsTheResultAndReportsDone()
    {
        var o = Draw(OmikujiResultType.Cat);
        int done = 0, shown = 0, finished = 0;
        o.Done.Subscribe(_ => { done++; finished = Time.frameCount; });
        var sounds = new HashSet<Object>();
        // Runs at most 600 frames. Each frame notes the first frame the cat result is active and
        // collects every distinct Shake Sound clone.
        while (done == 0 && Time.frameCount < 600) {
            Host.RunFrames(1);
            if (shown == 0 && o.resultCat.activeSelf) shown = Time.frameCount;
            sounds.UnionWith(Object.FindObjectsOfType(typeof(AudioSource)).Where(a => a.name == "Shake Sound(Clone)").Select(a => ((AudioSource)a).gameObject));
        }
        Assert.Equal(5, sounds.Count);
        // The reveal must land between frames 285 and 300, and Done must follow it 118 to 122
        // frames later.
        Assert.InRange(shown, 285, 300);
        Assert.InRange(finished - shown, 118, 122);
        // One more frame confirms Done fired only once.
        Host.RunFrames(1);
        Assert.Equal(1, done);
        // Final pose: box at y 400, tilted 140 degrees, bar at y 200, backdrop sprite disabled.
        Assert.Equal(400, o.target.localPosition.y, 3);
        Assert.Equal(140, o.target.localEulerAngles.z, 2);
        Assert.Equal(200, o.bar.localPosition.y, 3);
        Assert.False(o.backdrop.GetComponent<UISprite>().enabled);
        Assert.Equal(new[] { o.resultCat }, Results(o).Where(r => r.activeSelf));
    }

    // A tween waits for its delay to emit, follows scaled time, ends exactly on To and sends Done once.
    [Fact]
    public void TweenWaitsForItsDelayAndEndsOnTo()
    {
        float v = 10;
        // The tween reads its start value, 10, from the getter and moves toward To.
        var t = Tweenable.Create(() => v, x => v = x).ToLerpTween();
        t.To = 20;
        t.Duration = 1;
        t.EasingCurve = EasingCurves.QuadraticOut;
        var go = new Subject<Unit>();
        t.Delay = go;
        int done = 0;
        t.Done.Subscribe(_ => done++);
        Host.RunSeconds(1);
        // A full second passes with Delay never emitting, so the tween has not started.
        Assert.Equal(TweenState.NotStarted, t.State);
        go.OnNext(Unit.Default);
        // Emitting on Delay starts the tween, but the value stays at 10 until time advances.
        Assert.Equal(10, v);
        Host.RunSeconds(0.5f);
        // Quadratic out at half time gives progress 1 - (1 - 0.5)^2 = 0.75, so 10 + 0.75 × 10 =
        // 17.5.
        Assert.Equal(17.5f, v, 1);
        Time.timeScale = 0;
        Host.RunSeconds(1);
        // With timeScale at 0, a second of frames leaves the value unchanged.
        Assert.Equal(17.5f, v, 1);
        Time.timeScale = 1;
        Host.RunSeconds(0.6f);
        // 0.6 s exceeds the remaining 0.5 s, so the value lands exactly on 20 and Done fires once.
        Assert.Equal(20, v);
        Assert.Equal(1, done);
    }

    // A subscriber that disposes the tween on its first value stops it there.
    [Fact]
    public void DisposingOnTheFirstValueStopsTheTween()
    {
        float v = 0;
        var t = Tweenable.Create(() => v, x => v = x).ToLerpTween();
        t.To = 100;
        int updates = 0;
        t.Updated.Subscribe(_ => { updates++; t.Dispose(); });
        // The first Updated emission disposes the tween, so there is one update and v stays 0.
        t.StartImmediately();
        Host.RunSeconds(0.5f);
        Assert.Equal(1, updates);
        Assert.Equal(0, v);
    }

    // Disposing the target cuts the tween short: it stops moving and still sends Done.
    [Fact]
    public void DisposedTargetEndsTheTweenWithDone()
    {
        float v = 0;
        var target = Tweenable.Create(() => v, x => v = x);
        var t = target.ToLerpTween();
        t.To = 100;
        int done = 0;
        t.Done.Subscribe(_ => done++);
        // No Delay is set and StartImmediately is not called, yet the value moves within the first
        // 0.5 s.
        Host.RunSeconds(0.5f);
        target.Dispose();
        float stopped = v;
        Host.RunSeconds(1);
        // The value is part-way (40 to 60 of 100) when the target is disposed. It then stays
        // there, while Done fires once and State becomes Done.
        Assert.InRange(stopped, 40, 60);
        Assert.Equal(stopped, v);
        Assert.Equal(1, done);
        Assert.Equal(TweenState.Done, t.State);
    }
}
