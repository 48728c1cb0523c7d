/*
 * Makes dice sides for Dice.Create from a value and a weight, both stored as given.
 */
namespace UniArchives
{
    public static class DiceSide
    {
        class Side<T> : IDiceSide<T>
        {
            public T value { get; set; }
            public double weight { get; set; }
        }

        public static IDiceSide<T> Create<T>(T value, double weight)
        {
            return new Side<T> { value = value, weight = weight };
        }
    }
}
