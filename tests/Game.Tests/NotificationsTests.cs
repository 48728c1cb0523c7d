/*
 * Starts the game, then captures the logs of Pause, Resume and Quit. Each scheduled notification's
 * delay and localized message become an "HH:mm message" string. The tests check which reminders
 * are scheduled, in what order, and that each falls at 08:00, 14:00 or 22:00.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NotificationsTests : TestBase
{

    static string[] Scheduled(string log)
    {
        // The delay is on the line after "Notification scheduled:". Three lines are skipped, then
        // LocalizedMessage follows.
        return Regex.Matches(log, @"Notification scheduled: .*\ndelayInSeconds: ([^\n]+)\n(?:.*\n){3}LocalizedMessage: ([^\n]+)")
            .Select(m => {
                var at = DateTime.Now.AddSeconds(double.Parse(m.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.CurrentCulture));
                // Adding 30 s before formatting lets a time a little short of the hour still read
                // as that hour; for example 07:59:59 becomes "08:00".
                return at.AddSeconds(30).ToString("HH:mm") + " " + m.Groups[2].Value;
            }).ToArray();
    }

    [Fact]
    public void PauseAndQuitScheduleTheRemindersAtGoodHoursAndResumeCancelsThem()
    {
        Assert.Contains("All notifications cancelled", Scene.Log(() => Scene.StartPastTutorial()));
        var paused = Scene.Log(Host.Pause);
        var resumed = Scene.Log(Host.Resume);
        var quit = Scene.Log(Host.Quit);
        var expected = new[] { "Your cat wants to play!", "Your cat is waiting for you.", "The sheep have grown new wool.", "Your cat misses you.",
            "Your cat has been alone for two weeks.", "Come back and see your cat!" };
        foreach (var log in new[] { paused, quit }) {
            // The first "All notifications" line in each log must be the cancellation.
            Assert.StartsWith("All notifications cancelled", log.Substring(log.IndexOf("All notifications")));
            var s = Scheduled(log);
            // Substring(6) drops the "HH:mm " prefix so that only the messages are compared, in
            // order.
            Assert.Equal(expected, s.Select(x => x.Substring(6)));
            Assert.All(s, x => Assert.Contains(x.Substring(0, 5), new[] { "08:00", "14:00", "22:00" }));
        }
        Assert.Contains("All notifications cancelled", resumed);
        Assert.Empty(Scheduled(resumed));
    }

    [Fact]
    public void DebugBuildsWithoutTheFlagScheduleNothing()
    {
        GameScene.Build();
        // With sendNotificationsInDebugBuilds turned off, neither Pause nor Quit schedules
        // anything.
        GameScene.Set(GameScene.managers.GetComponentInChildren<NotificationScheduler>(), "sendNotificationsInDebugBuilds", false);
        Host.RunFrames(2);
        Assert.Empty(Scheduled(Scene.Log(Host.Pause) + Scene.Log(Host.Quit)));
    }
}
