/*
 * Creates a scheduler on an inactive GameObject and fills its private fields by reflection before
 * activating it. It then pauses the host while capturing console output and culture. The scheduled
 * delays are parsed from the log to check that each notification moves to the next optimal hour.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NotificationTimeRuleTests : TestBase
{
    class Scheduler : NotificationScheduler
    {
        public static Array Make(params double[] delays)
        {
            // Turns delays in seconds into notifications, truncating each to an int. A zero delay
            // gets an empty message and every other delay gets "m".
            return delays.Select(d => new Notification((int)d, d == 0 ? "" : "m", false, true)).ToArray();
        }
    }

    static void Set(object target, string field, object value)
    {
        // Writes a non-public instance field as declared on LightGameNotificationScheduler.
        typeof(LightGameNotificationScheduler).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    [Fact]
    public void PauseMovesEachNotificationToTheNextOptimalHour()
    {
        var now = DateTime.Now;
        var tomorrow = now.Date.AddDays(1);
        // late is tomorrow at 23:12 and afternoon is tomorrow at 15:30, both as seconds from now.
        var late = (tomorrow.AddHours(23.2) - now).TotalSeconds;
        var afternoon = (tomorrow.AddHours(15.5) - now).TotalSeconds;
        var go = new GameObject("Notifications");
        // The object stays inactive while the fields are set, so they are in place before the
        // component starts.
        go.SetActive(false);
        var scheduler = go.AddComponent<Scheduler>();
        Set(scheduler, "sendNotificationsInDebugBuilds", true);
        Set(scheduler, "optimalHours24", new[] { 22, 8, 14 });
        Set(scheduler, "simpleNotifications", Scheduler.Make(late, 0, afternoon));
        go.SetActive(true);
        Host.RunFrames(1);
        var log = new StringWriter();
        var stdout = Console.Out;
        var culture = CultureInfo.CurrentCulture;
        Console.SetOut(log);
        // Invariant culture makes the logged numbers use the comma grouping that the regex and
        // parse expect. Output and culture are restored in finally even if Pause throws.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try { Host.Pause(); } finally { Console.SetOut(stdout); CultureInfo.CurrentCulture = culture; }

        var delays = Regex.Matches(log.ToString(), @"scheduled: \[Notification\]\s+delayInSeconds: ([\d,]+)")
            .Select(m => double.Parse(m.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture)).ToArray();
        // The empty-message notification is warned about. The first two scheduled delays belong to
        // the other two notifications.
        Assert.Contains("Warning: Notification with empty message", log.ToString());
        // 23:12 tomorrow is past 22:00, so it moves to 08:00 the day after. 15:30 moves to 22:00
        // tomorrow. Each must match within 2 seconds.
        Assert.Equal(tomorrow.AddDays(1).AddHours(8), now.AddSeconds(delays[0]), TimeSpan.FromSeconds(2));
        Assert.Equal(tomorrow.AddHours(22), now.AddSeconds(delays[1]), TimeSpan.FromSeconds(2));
    }
}
