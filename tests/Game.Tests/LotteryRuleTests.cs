/*
 * Replaces Random with a subclass whose NextDouble always returns a fixed value, so
 * Lottery.ChooseOne is deterministic. The tests check how percentage weights map a draw to an
 * index, a value or a fallback.
 */
using System;
using Xunit;

public class LotteryRuleTests
{
    class FixedRandom : Random
    {
        readonly double value;
        public FixedRandom(double value) { this.value = value; }
        public override double NextDouble() { return value; }
    }

    [Theory]
    [InlineData(0.0, 0)]
    [InlineData(0.29, 0)]
    [InlineData(0.3, 1)]
    [InlineData(0.65, 1)]
    [InlineData(0.9, -1)]
    public void DrawSubtractsPercentagesInTurn(double draw, int expected)
    {
        // Weights are percentages taken in turn. A draw of 0.29 falls in the first 30, 0.3 to 0.79
        // in the next 50, and 0.9 lies past 80, giving -1.
        Assert.Equal(expected, new Lottery(new FixedRandom(draw)).ChooseOne(new float[] { 30, 50 }));
    }

    [Fact]
    public void MissedOrUnmatchedIndexGivesDefault()
    {
        var values = new[] { "a" };
        // Both a miss (0.9 is past 80) and a hit on index 1, which has no value, return the
        // fallback. Only a hit on index 0 returns "a".
        Assert.Equal("z", new Lottery(new FixedRandom(0.9)).ChooseOne(values, new float[] { 30, 50 }, () => "z"));
        Assert.Equal("z", new Lottery(new FixedRandom(0.5)).ChooseOne(values, new float[] { 30, 70 }, () => "z"));
        Assert.Equal("a", new Lottery(new FixedRandom(0.1)).ChooseOne(values, new float[] { 30, 70 }, () => "z"));
    }

    [Theory]
    [InlineData(0.0, "a")]
    [InlineData(0.5, "b")]
    [InlineData(0.99999, "c")]
    public void UniformSharesCoverTheWholeRange(double draw, string expected)
    {
        // Without weights, the three values split the range evenly: 0.5 picks b and 0.99999 still
        // picks c.
        Assert.Equal(expected, new Lottery(new FixedRandom(draw)).ChooseOne(new[] { "a", "b", "c" }));
    }
}
