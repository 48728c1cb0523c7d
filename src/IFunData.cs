/*
 * Stores a fun count and an optional last clean time.
 */
using System;

public interface IFunData
{
    DateTime? lastCleanTime { get; set; }
    int funCount { get; set; }
}
