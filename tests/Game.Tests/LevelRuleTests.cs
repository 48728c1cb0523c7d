/*
 * Adds exp through LevelManager on a data-only scene and checks multi-level carry-over and the
 * stop at level 40.
 */
using UnityEngine;
using Xunit;

public class LevelRuleTests : TestBase
{
    [Fact]
    public void ExpCarriesOverLevelsAndStopsAtFourty()
    {
        SaveRuleTests.BuildDataScene();
        var manager = new GameObject("Cat").AddComponent<LevelManager>();
        bool up;
        // 300 exp takes the player from level 1 to 2 and 450 from 2 to 3, leaving 10.
        manager.AddExp(300 + 450 + 10, out up);
        Assert.True(up);
        Assert.Equal(3, manager.level);
        Assert.Equal(10, DataFinder.Cached<ILevelData>().exp);
        DataFinder.Cached<ILevelData>().level = 39;
        // At level 39 with 10 exp, adding 25189 leaves 1 short of 25199. One more reaches 40 with
        // exp at 0, and after that even 100000 gives no level-up.
        manager.AddExp(25199 - 10, out up);
        Assert.False(up);
        Assert.False(manager.isLevelMax);
        manager.AddExp(1, out up);
        Assert.Equal(40, manager.level);
        Assert.Equal(0, DataFinder.Cached<ILevelData>().exp);
        manager.AddExp(100000, out up);
        Assert.False(up);
        Assert.Equal(40, manager.level);
    }
}
