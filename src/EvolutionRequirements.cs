/// <summary>
/// 진화에 필요한 요소.
/// </summary>
public class EvolutionRequirements {
    private int _level;

    /// <param name="level">레벨</param>
    public EvolutionRequirements(int level) {
        _level = level;
    }

    /// <summary>
    /// 레벨.
    /// </summary>
    public int level {
        get {
            return _level;
        }
    }
}
