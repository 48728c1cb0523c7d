/// <summary>
/// 고양이 캐릭터 메타데이터.
/// </summary>
public class CatMetadata : CharacterMetadata
{
    /// <summary>
    /// 볼 없어야 함.
    /// </summary>
    public bool requiredBallHidden;

    /// <summary>
    /// 캣타워 없어야 함.
    /// </summary>
    public bool requiredTowerHidden;

    /// <summary>
    /// 모래상자 없어야 함.
    /// </summary>
    public bool requiredLitterboxHidden;

    /// <summary>
    /// 진화에 필요한 볼.
    /// </summary>
    public string evolutionBall = string.Empty;

    /// <summary>
    /// 진화에 필요한 캣타워.
    /// </summary>
    public string evolutionTower = string.Empty;

    /// <summary>
    /// 진화에 필요한 모래상자.
    /// </summary>
    public string evolutionLitterbox = string.Empty;

    public override bool IsLoopAnimation(string type)
    {
        return type == "Idle" || type == "Walk" || type == "Touched" || type == "Play";
    }

    /// <summary>
    /// Only cat requirements can satisfy this check; an empty requirement string matches any item.
    /// </summary>
    public override bool CanEvolve(EvolutionRequirements requirements)
    {
        var catRequirements = requirements as CatEvolutionRequirements;
        if (catRequirements == null)
        {
            return false;
        }

        // Level must be at least this character's evolution stage, and each named item must match
        // exactly.
        return 
            evolutionLevel <= catRequirements.level &&
            (string.IsNullOrEmpty(evolutionBall) || evolutionBall == catRequirements.ball) &&
            (string.IsNullOrEmpty(evolutionTower) || evolutionTower == catRequirements.tower) &&
            (string.IsNullOrEmpty(evolutionLitterbox) || evolutionLitterbox == catRequirements.litterbox);
    }
}
