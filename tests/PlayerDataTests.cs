/*
 * Checks that spending energy and a full refill both restart the recovery timer at the current
 * second, within one second either way.
 */
using System;
using Xunit;

public class PlayerDataTests
{
    static int Now() => (int)(CSUtils.GetTimestamp() / 1000);

    [Fact]
    public void EnergyTimerRestartsAtTheCurrentSecond()
    {
        var data = new PlayerData();
        Assert.True(data.reducePhysical());
        Assert.InRange(data.lastRecoverTime, Now() - 1, Now() + 1);

        data.lastRecoverTime = Now() - GameDefine.IntervalTime - 1;
        data.physicalUpdate();
        Assert.Equal(GameDefine.MaxEnergyValue, data.physical);
        Assert.InRange(data.lastRecoverTime, Now() - 1, Now() + 1);
    }
}
