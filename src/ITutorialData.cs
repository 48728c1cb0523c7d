public interface ITutorialData
{
    /// <summary>
    /// 100 means the tutorial is finished.
    /// </summary>
    int progress { get; set; }
}
