namespace UniArchives
{
    public interface IDiceSide<T>
    {
        T value { get; }
        /// <summary>
        /// Probability of this side, from 0 to 1.
        /// </summary>
        double weight { get; }
    }
}
