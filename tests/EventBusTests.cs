/*
 * Checks that both event buses survive a handler removing itself while its own key is being
 * dispatched. The handler after it still runs in that same dispatch, and the next dispatch calls
 * only the one that is left.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class EventBusTests
{
    [Fact]
    public void AHandlerMayRemoveItselfWhileItsKeyIsTriggered()
    {
        var calls = new List<string>();
        Action second = () => calls.Add("second");
        // Set to null first so the lambda can capture the variable and remove the very delegate
        // stored in it.
        Action first = null;
        first = () => { calls.Add("first"); EventManager.Remove("self-removing", first); };
        EventManager.Add("self-removing", first);
        EventManager.Add("self-removing", second);
        EventManager.Trigger("self-removing");
        EventManager.Trigger("self-removing");
        Assert.Equal(new[] { "first", "second", "second" }, calls);

        calls.Clear();
        Action<int> next = n => calls.Add("next " + n);
        Action<int> once = null;
        once = n => { calls.Add("once " + n); GameEvents.Events.RemoveEvent("self-removing", once); };
        GameEvents.Events.RegistEvent("self-removing", once);
        GameEvents.Events.RegistEvent("self-removing", next);
        GameEvents.Events.DispatchEvnet("self-removing", 1);
        GameEvents.Events.DispatchEvnet("self-removing", 2);
        Assert.Equal(new[] { "once 1", "next 1", "next 2" }, calls);
    }
}
