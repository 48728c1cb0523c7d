/// <summary>
/// Whether a video ad was watched to the end; Finished is the default.
/// </summary>
public enum VideoAdResult {
    Finished,
    NotFinished,
}
