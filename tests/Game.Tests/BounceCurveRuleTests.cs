/*
 * Pins five points of a BounceCurve from (0,1,0) to (2,0,0), in x and y to four decimal places;
 * the trailing arguments are passed as they stand.
 */
using UnityEngine;
using Xunit;

public class BounceCurveRuleTests
{
    [Theory]
    [InlineData(0f, 0f, 1f)]
    [InlineData(0.25f, 0.869565f, 0.7f)]
    [InlineData(0.5f, 1.739130f, 0f)]
    [InlineData(0.75f, 1.869565f, 0.03f)]
    [InlineData(1f, 2f, 0f)]
    public void HopsShrinkByBouncinessAndLandOnEndHeight(float t, float x, float y)
    {
        var p = new BounceCurve(new Vector3(0, 1, 0), new Vector3(2, 0, 0), 0.2f, 2, 0.15f).Evaluate(t);
        Assert.Equal(x, p.x, 4);
        Assert.Equal(y, p.y, 4);
    }
}
