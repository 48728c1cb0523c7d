namespace UniArchives
{
    /// <summary>
    /// Maps a uniform random number in [0, 1) to a result.
    /// </summary>
    public interface IDice<T>
    {
        T Roll(double random);
    }
}
