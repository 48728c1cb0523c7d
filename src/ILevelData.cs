public interface ILevelData
{
    /// <summary>
    /// Starts at 1.
    /// </summary>
    int level { get; set; }
    int exp { get; set; }
}
