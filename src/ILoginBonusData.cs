/*
 * Login day counts, consecutive and total, and an optional time of the last update.
 */
using System;

public interface ILoginBonusData
{
    DateTime? lastUpdatedAt { get; set; }
    int continuousLoginDays { get; set; }
    int totalLoginDays { get; set; }
}
