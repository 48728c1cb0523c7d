using System;
using UnityEngine;

public class NotificationScheduler : LightGameNotificationScheduler
{
    /// <summary>
    /// 자동으로 스케줄된 로컬노티를 제외한 경우에 사용할 스케줄 메서드.
    /// </summary>
    protected override void ScheduleCustomNotifications()
    {
        // Each reminder is scheduled relative to now, and its text is the localized string for
        // that key.
        Schedule("NOTIFICATION_20_MINUTES", TimeSpan.FromMinutes(20));
        Schedule("NOTIFICATION_6_HOURS", TimeSpan.FromHours(6));
        Schedule("NOTIFICATION_18_HOURS", TimeSpan.FromHours(18));
        Schedule("NOTIFICATION_7_DAYS", TimeSpan.FromDays(7));
        Schedule("NOTIFICATION_14_DAYS", TimeSpan.FromDays(14));
        Schedule("NOTIFICATION_30_DAYS", TimeSpan.FromDays(30));
    }

    /// <param name="key">다국어 메시지 키.</param>
    /// <param name="delay">딜레이 시간.</param>
    /// <param name="playSound">소리 재생 여부.</param>
    private void Schedule(string key, TimeSpan delay, bool playSound = true)
    {
        // The delay is passed in whole seconds, e.g. 6 hours becomes 21600.
        var notification = new Notification(
            (int) Math.Round(delay.TotalSeconds),
            Localization.Get(key),
            true,
            playSound
        );
        ScheduleNotification(notification);
    }
}
