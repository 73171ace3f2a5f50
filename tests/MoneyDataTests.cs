using Xunit;

public class MoneyDataTests
{
    [Fact]
    public void FloatProductBelowOneIsZero()
    {
        MoneyData three = "3";
        MoneyData minusThree = "-3";
        Assert.Equal("0", (three * 0.1f).ToString());
        Assert.Equal("0", (0.1f * three).ToString());
        Assert.Equal("0", (three * 0f).ToString());
        Assert.Equal("0", (minusThree * 0.1f).ToString());
        Assert.Equal("750", ((MoneyData)"1500" * 0.5f).ToString());
    }
}
