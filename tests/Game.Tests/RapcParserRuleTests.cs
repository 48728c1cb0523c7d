/*
 * Parses text of name(option=weight ...) groups into dice keyed by name and rolls each one with a
 * fixed fraction.
 */
using UniArchives;
using Xunit;

public class RapcParserRuleTests : TestBase
{
    [Theory]
    [InlineData("bj", 0.0, "nend")]
    [InlineData("bj", 0.29, "nend")]
    [InlineData("bj", 0.3, "imobile")]
    [InlineData("bj", 0.99, "imobile")]
    [InlineData("ij", 0.99, "admob")]
    [InlineData("v", 0.49, "vungle")]
    [InlineData("v", 0.5, null)]
    public void WeightsArePercentSlicesAndDroppedSidesFallBackToNull(string name, double roll, string expected)
    {
        // Weights are percent slices in order: for bj, nend covers 0 to 0.3 and imobile 0.3 to 1.
        // In v, vungle covers 0 to 0.5. chartboost=0 and unity=x add nothing, so 0.5 returns null.
        var dice = NyankoRapcParser.Parse("bj(nend=30 imobile=70)\nij(admob=100) v(vungle=50 chartboost=0 unity=x)");
        Assert.Equal(3, dice.Count);
        Assert.Equal(expected, dice[name].Roll(roll));
    }

    [Fact]
    public void LaterDuplicatesWinAndBadInputGivesNoDice()
    {
        // The later v group replaces the first, and inside it b=40 replaces b=100. So 0.39 rolls b
        // and 0.4 rolls null. The empty e group always rolls null.
        var dice = NyankoRapcParser.Parse("v(a=100) v(b=100 b=40) e()");
        Assert.Equal("b", dice["v"].Roll(0.39));
        Assert.Null(dice["v"].Roll(0.4));
        Assert.Null(dice["e"].Roll(0));
        // Text with no groups, and empty text, give no dice.
        Assert.Empty(NyankoRapcParser.Parse("a=100 <html>error</html>"));
        Assert.Empty(NyankoRapcParser.Parse(""));
    }
}
