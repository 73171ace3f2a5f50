using System.Collections.Generic;
using Xunit;

public class GameEventsTests
{
    private readonly List<string> _calls = new List<string>();

    private void OnNone() { _calls.Add("none"); }
    private void OnOne(int n) { _calls.Add("one " + n); }
    private void OnTwo(int n, string s) { _calls.Add("two " + n + s); }

    [Fact]
    public void DispatchReachesHandlersOfTheSameArgumentCount()
    {
        GameEvents.Events.RegistEvent("test.dispatch", OnNone);
        GameEvents.Events.RegistEvent<int>("test.dispatch", OnOne);
        GameEvents.Events.RegistEvent<int, string>("test.dispatch", OnTwo);

        GameEvents.Events.DispatchEvnet("test.dispatch", 5);
        GameEvents.Events.DispatchEvnet("test.dispatch", 7, "x");
        GameEvents.Events.DispatchEvnet("test.dispatch");
        GameEvents.Events.DispatchEvnet("test.other", 1);

        Assert.Equal(new[] { "one 5", "two 7x", "none" }, _calls);
    }

    [Fact]
    public void RemovedHandlerIsNotCalled()
    {
        var other = new GameEventsTests();
        GameEvents.Events.RegistEvent<int>("test.remove", OnOne);
        GameEvents.Events.RegistEvent<int>("test.remove", other.OnOne);

        GameEvents.Events.RemoveEvent<int>("test.remove", OnOne);
        GameEvents.Events.DispatchEvnet("test.remove", 3);

        Assert.Empty(_calls);
        Assert.Equal(new[] { "one 3" }, other._calls);
    }
}
