using System;
using System.Collections;

/// <summary>
/// A count of one item type, kept in the save dictionary that it was created from.
/// </summary>
public class CountableItem
{
    private IDictionary _counts;
    private string _type;

    public CountableItem(IDictionary counts, string type)
    {
        _counts = counts;
        _type = type;
    }

    public string type
    {
        get { return _type; }
    }

    public int count
    {
        get { return Convert.ToInt32(_counts.Fetch(_type, () => 0)); } // JSON gives a long
        private set { _counts[_type] = Math.Max(0, value); }
    }

    public void Acquire(int n)
    {
        count += n;
    }

    /// <summary>
    /// Takes up to n, never below zero, and returns how many were taken.
    /// </summary>
    public int Consume(int n)
    {
        int consumed = Math.Max(0, Math.Min(n, count));
        count -= consumed;
        return consumed;
    }
}
