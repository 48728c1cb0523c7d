/*
 * Checks EventScheduler on a bare GameObject. A delayed action runs once when it falls due,
 * cancelled actions never run, and an action scheduled with zero delay from inside another action
 * waits for a later update.
 */
using UnityEngine;
using Xunit;

public class EventSchedulerRuleTests : TestBase
{
    [Fact]
    public void DueEventRunsOnceAndCancelledOnesNever()
    {
        var scheduler = new GameObject("S").AddComponent<EventScheduler>();
        int runs = 0, cancelled = 0;
        var e = scheduler.ScheduleEvent(() => runs++, 0.5f);
        // The 0.1 s event is cancelled at once. The 2 s event is still pending when
        // CancelAllEvents removes it at 0.6 s.
        scheduler.CancelEvent(scheduler.ScheduleEvent(() => cancelled++, 0.1f));
        scheduler.ScheduleEvent(() => cancelled++, 2f);
        // After 0.4 s the 0.5 s event is still queued; after a further 0.2 s it has run exactly
        // once and left the queue.
        Host.RunSeconds(0.4f);
        Assert.Equal(0, runs);
        Assert.True(scheduler.IsEventQueued(e));
        Host.RunSeconds(0.2f);
        Assert.Equal(1, runs);
        Assert.False(scheduler.IsEventQueued(e));
        scheduler.CancelAllEvents();
        Host.RunSeconds(2f);
        Assert.Equal(1, runs);
        Assert.Equal(0, cancelled);
    }

    [Fact]
    public void ZeroDelayEventFromAnActionRunsOnALaterFrame()
    {
        var scheduler = new GameObject("S").AddComponent<EventScheduler>();
        // With the clock replaced by the frame count, delays count frames, so the outer action is
        // due at frame 3.
        scheduler.time = () => Time.frameCount;
        int inner = 0, outerFrame = 0;
        scheduler.ScheduleEvent(() => {
            outerFrame = Time.frameCount;
            scheduler.ScheduleEvent(() => inner = Time.frameCount, 0);
        }, 3);
        Host.RunFrames(2);
        Assert.Equal(0, outerFrame);
        Host.RunFrames(1);
        Assert.Equal(3, outerFrame);
        // The inner zero-delay event does not run in the same update that scheduled it at frame 3;
        // it runs at frame 4.
        Assert.Equal(0, inner);
        Host.RunFrames(1);
        Assert.Equal(4, inner);
    }
}
