using System;
using UnityEngine;

[Serializable]
public class TOD_CycleParameters
{
    [Tooltip("Current hour of the day.")]
    public float Hour = 12.0f;

    [Tooltip("Current day of the month.")]
    public int Day = 15;

    [Tooltip("Current month of the year.")]
    public int Month = 6;

    [Tooltip("Current year.")]
    [TOD_Range(1, 9999)]
    public int Year = 2000;

    /// <summary>
    /// Gets or sets the date and time.
    /// </summary>
    /// <value>The date and time.</value>
    public DateTime DateTime
    {
        // Built by adding offsets to tick zero, so Day 31 in a 30-day month rolls into the next
        // month instead of throwing.
        get { return new DateTime(0, DateTimeKind.Utc).AddYears(Year - 1).AddMonths(Month - 1).AddDays(Day - 1).AddHours(Hour); }
        set { Year = value.Year; Month = value.Month; Day = value.Day; Hour = value.Hour + value.Minute / 60.0f + value.Second / 3600.0f + value.Millisecond / 3600000.0f; }
    }

    /// <summary>
    /// Gets or sets the time span in ticks.
    /// </summary>
    /// <value>The ticks.</value>
    public long Ticks
    {
        get { return DateTime.Ticks; }
        // Ticks round-trip through DateTime, so Hour keeps fractional minutes, seconds and
        // milliseconds.
        set { DateTime = new DateTime(value, DateTimeKind.Utc); }
    }
}
