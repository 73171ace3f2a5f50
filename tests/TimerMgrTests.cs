/*
 * Checks that the timer component keeps one timer per key: re-adding a key replaces its callback,
 * a repeating timer may destroy itself, and destroying an unknown key must not throw.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerMgrTests
{
    [Fact]
    public void TimersKeepOneTimerPerKey()
    {
        var timers = new GameObject("timers").AddComponent<TimerMgr>();
        var calls = new List<string>();
        timers.AddTimer("once", 0.1f, () => calls.Add("replaced"));
        timers.AddTimer("once", 0.1f, () => calls.Add("once"));
        timers.AddTimerRepeat("self", 0.1f, () => { calls.Add("self"); timers.Destroy("self"); });
        timers.AddTimerRepeat("again", 0.1f, () => calls.Add("again"));
        timers.Destroy("unknown");

        StandIn.Wait(0.5f);
        timers.Destroy("again");

        Assert.Single(calls, "once");
        Assert.Single(calls, "self");
        Assert.DoesNotContain("replaced", calls);
        // 0.5 seconds at 0.1-second intervals gives five firings; four allows for timing slack.
        Assert.InRange(calls.FindAll(c => c == "again").Count, 4, 5);
        Object.Destroy(timers.gameObject);
    }
}
