/*
 * Pins MoneyData arithmetic and coin formatting. A product with a float drops its fraction and
 * never prints a negative zero, the current culture has no effect on it, and empty text reads as
 * zero. FormatCoin moves to the next suffix at each factor of 1000 and keeps two decimals.
 */
using System.Globalization;
using Game;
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
        // -3 × 0.1 = -0.3 also prints as "0", not "-0".
        Assert.Equal("0", (minusThree * 0.1f).ToString());
        Assert.Equal("750", ((MoneyData)"1500" * 0.5f).ToString());
    }

    [Fact]
    public void FloatProductIgnoresTheCultureAndEmptyTextIsZero()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal("750", ((MoneyData)"1500" * 0.5f).ToString());
            Assert.Equal("750", (0.5f * (MoneyData)"1500").ToString());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("0", ((MoneyData)"").ToString());
    }

    [Fact]
    public void CoinFormatChangesSuffixEveryThousandfold()
    {
        Assert.Equal("500.00ad", GameTool.FormatCoin(5E+26m, 2));
        Assert.Equal("1.00ae", GameTool.FormatCoin(1E+27m, 2));
    }
}
