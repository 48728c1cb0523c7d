/*
 * Schedules local notifications for while the player is away and cancels them while the game runs.
 * Pausing or quitting first cancels everything, then schedules each inspector notification and any
 * added by a subclass's ScheduleCustomNotifications; resuming cancels them again. Each
 * notification with a non-empty localized message can be moved to the next hour in optimalHours24
 * after its due time. The handler here only logs, and only in debug builds.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ゲームを離れている間に飛ばすローカル通知を管理するためのクラス。
/// ゲームごとにインスタンスを継承して使う事。
/// </summary>
public class LightGameNotificationScheduler : MonoBehaviour
{
  #region Custom Types
  /// <summary>
  /// 通知のパラメータを管理するクラス。
  /// </summary>
  [Serializable]
  protected class Notification
  {
    [SerializeField]
    private string message = null;
    public int delayInSeconds;
    /// <summary>
    /// When true, message is a localization key that LocalizedMessage resolves.
    /// </summary>
    public bool messageIsLocalizationKey;
    public bool playSound;

    public Notification(int delayInSeconds, string message, bool messageIsLocalizationKey, bool playSound)
    {
      this.delayInSeconds = delayInSeconds;
      this.message = message;
      this.messageIsLocalizationKey = messageIsLocalizationKey;
      this.playSound = playSound;
    }

    public string LocalizedMessage
    {
      get { return messageIsLocalizationKey ? Localization.Get(message) : message; }
    }


    public override string ToString()
    {
      return string.Format("[Notification]\ndelayInSeconds: {0:N0}\nplaySound: {1}\nmessageIsKey: {2}\nmessage: {3}\nLocalizedMessage: {4}",
        delayInSeconds, playSound, messageIsLocalizationKey, message, LocalizedMessage);
    }
  }
  #endregion

  #region Inspector Fields
  /// <summary>
  /// Unityエディタで使われている時に、ローカル通知を送信するか。
  /// </summary>
  [SerializeField]
  bool sendNotificationsInDebugBuilds = false;
  /// <summary>
  /// 継承クラスで宣言する必要がないシンプルな通知。
  /// </summary>
  [SerializeField]
  Notification[] simpleNotifications = null;

  [SerializeField]
  bool optimizeTimes = true;

  /// <summary>
  /// Optimize times has to contain times in 24 hour format, sorted from lowest to higest. 
  /// 次の24時間以内に起こる物事において潜在的に一番最適な時間。
  /// たとえば、23と25は23が一つ目のエレメントに位置するべきであり、1ではない。
  /// </summary>
  [SerializeField]
  int[] optimalHours24 = new int[] { 8, 14, 22 };

  #endregion

  #region Virtual methods
  /// <summary>
  /// 継承クラスで内部データを初期化したならば、それを与えられた形式へと変換して使う事。
  /// </summary>
  protected virtual void ScheduleCustomNotifications() { }
  #endregion

  protected void ScheduleNotification(Notification notification)
  {
    // Checked on the resolved text, so a key whose lookup yields an empty string is skipped as
    // well.
    if (string.IsNullOrEmpty(notification.LocalizedMessage))
    {
      Debug.LogWarning(string.Format("Notification with empty message found. Skipping Scheduling: {0}", notification.ToString()));
    }
    else
    {
      Notification newNotification = optimizeTimes ? OptimizeTime(notification) : notification;
      NotificationHandler.ScheduleNotification(newNotification);
    }
  }

  void Awake()
  {
    // Sorted because OptimizeTime takes the first hour later than the due time, which is the next
    // one only in ascending order.
    Array.Sort<int>(optimalHours24);
  }

  void Start()
  {
    // NOTE: we don't want to send notifications if the app is running,
    //       but because we are in charge of saving the notifications
    //       we need to wait to cancel all the notifications until
    //       Start() is called.
    CancelAllNotifications();

    // In debug builds, unless enabled, the component removes itself after cancelling, so its pause
    // and quit handlers no longer schedule anything.
    if (Debug.isDebugBuild && !sendNotificationsInDebugBuilds)
    {
      Destroy(this);
    }
  }

  void OnApplicationPause(bool isPause)
  {
    if (isPause) ScheduleAllNotifications();
    else CancelAllNotifications();
  }
  void OnApplicationQuit()
  {
    ScheduleAllNotifications();
  }

  void ScheduleAllNotifications()
  {
    // Cancelling first keeps repeated pause or quit calls from stacking duplicate notifications.
    CancelAllNotifications();
    foreach (var notification in simpleNotifications)
    {
      ScheduleNotification(notification);
    }
    ScheduleCustomNotifications();
  }

  void CancelAllNotifications()
  {
    NotificationHandler.CancelAllNotifications();
  }

  #region Time Optimization Methods
  Notification OptimizeTime(Notification notification)
  {
    int numOptimalTimes = optimalHours24.Length;
    if (numOptimalTimes == 0)
    {
      Debug.LogWarning("Time optimization requested but no optimal times specified.", this);
      return notification;
    }

    // Due time is now plus the delay, taken as a fractional hour of day; 13:30 gives 13.5.
    DateTime originalNotificationTime = DateTime.Now.AddSeconds(notification.delayInSeconds);
    double hour24ofNotification = originalNotificationTime.TimeOfDay.TotalHours;

    foreach (var hour24 in optimalHours24)
    {
      // Strictly greater, so a due time exactly on an optimal hour moves to the following one;
      // with hours 8, 14, 22 and due 13.5, 14 is chosen.
      if (hour24 > hour24ofNotification)
      {
        return OptimizeToTime(notification, hour24);
      }
    }

    // No optimal hour remains today, so the earliest is used tomorrow by adding 24; due 23.0 with
    // hours 8, 14, 22 gives 32.
    return OptimizeToTime(notification, optimalHours24[0] + 24);
  }
  Notification OptimizeToTime(Notification notification, int hour24)
  {
    DateTime originalNotificationTime = DateTime.Now.AddSeconds(notification.delayInSeconds);
    double hour24ofNotification = originalNotificationTime.TimeOfDay.TotalHours;
    // Shift in hours: due 13.5 to target 14 is 0.5, and 23.0 to 32 is 9.
    var diffInHours = hour24 - hour24ofNotification;
    var newNotificationTime = originalNotificationTime.AddHours(diffInHours);
    // The new delay is measured from a fresh DateTime.Now and truncated to whole seconds when cast
    // to int.
    var diffInSeconds = (newNotificationTime - DateTime.Now).TotalSeconds;
    // The copy stores already resolved text with the key flag false, so it is not looked up a
    // second time.
    return new Notification((int)diffInSeconds, notification.LocalizedMessage, false, notification.playSound);
  }
  #endregion


  #region Debug
  /// <summary>
  /// NOTE: We can't actually send notifications in the Unity editor,
  ///       so these are basically stubs to set up the API for each
  ///       platform that we can.
  /// </summary>
  static class NotificationHandler
  {
    public static void CancelAllNotifications()
    {
      CancelAllNotificationsOnPlatform();
    }


    public static void ScheduleNotification(Notification notification)
    {
      ScheduleNotificationOnPlatform(notification);
    }

    /// <summary>
    /// Only writes a log line in debug builds; nothing else happens here.
    /// </summary>
    static void CancelAllNotificationsOnPlatform()
    {
      if (Debug.isDebugBuild)
      {
        Debug.Log("All notifications cancelled");
      }
    }

    static void ScheduleNotificationOnPlatform(Notification notification)
    {
      if (Debug.isDebugBuild)
      {
        Debug.Log("Notification scheduled: " + notification.ToString());
      }
    }
  }
  #endregion
}
