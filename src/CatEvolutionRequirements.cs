/// <summary>
/// 고양이 캐릭터의 진화에 필요한 요소.
/// </summary>
public class CatEvolutionRequirements : EvolutionRequirements
{
    /// <summary>
    /// Item identifiers that cat evolution compares against, along with the base level.
    /// </summary>
    private string _ball, _tower, _litterbox;
    
    /// <param name="ball">볼 종류.</param>
    /// <param name="tower">캣타워 종류.</param>
    /// <param name="litterbox">모래상자 종류.</param>
    public CatEvolutionRequirements(int level, string ball, string tower, string litterbox)
        : base(level)
    {
        _ball = ball;
        _tower = tower;
        _litterbox = litterbox;
    }
    
    /// <summary>
    /// 볼 종류.
    /// </summary>
    public string ball
    {
        get { return _ball; }
    }
    
    /// <summary>
    /// 캣타워 종류.
    /// </summary>
    public string tower
    {
        get { return _tower; }
    }
    
    /// <summary>
    /// 모래상자 종류.
    /// </summary>
    public string litterbox
    {
        get { return _litterbox; }
    }
}
