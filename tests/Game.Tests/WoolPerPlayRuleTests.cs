/*
 * Each case sets the wool stock, ball, level and exp, then reads the non-public
 * actualWoolCountPerPlay through reflection. The rows show tiers: 0, 10 and 37 wool give 0, 1 and
 * 10. At level 1, 500 wool gives only 30, while 451 at level 5 gives 100. With ball R1 and exp
 * 200, 37 wool gives 7.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class WoolPerPlayRuleTests : TestBase
{
    [Theory]
    [InlineData(0, "DEFAULT", 1, 0, 0)]
    [InlineData(10, "DEFAULT", 1, 0, 1)]
    [InlineData(37, "DEFAULT", 1, 0, 10)]
    [InlineData(451, "DEFAULT", 5, 0, 100)]
    [InlineData(500, "DEFAULT", 1, 0, 30)]
    [InlineData(37, "R1", 1, 200, 7)]
    public void WoolIsTieredByStockAndCappedAtTheNextLevel(int wool, string ball, int level, int exp, int expected)
    {
        SaveRuleTests.BuildDataScene();
        DataFinder.Cached<ICountableItemsData>().Wool().Acquire(wool);
        DataFinder.Cached<ICageItemsData>().Ball().current = ball;
        DataFinder.Cached<ILevelData>().level = level;
        DataFinder.Cached<ILevelData>().exp = exp;
        var state = new GameObject("Play").AddComponent<CharacterPlayState>();
        var count = typeof(CharacterPlayState).GetProperty("actualWoolCountPerPlay", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(expected, count.GetValue(state));
    }
}
