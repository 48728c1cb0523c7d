using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 냥코 볼 메타데이터.
/// </summary>
public class BallMetadata : CageItemMetadata {
    /// <summary>
    /// 경험치 배율.
    /// </summary>
    public float expRate = 1.0f;

    /// <summary>
    /// Experience per wool is ten times the rate, rounded, e.g. a rate of 1.25 gives 13.
    /// </summary>
    public int expPerWool {
        get {
            return Mathf.RoundToInt(10f * expRate);
        }
    }
}
