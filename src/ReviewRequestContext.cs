/*
 * Carries the five texts for the review dialog, and by default each is a localized string looked
 * up by a fixed key.
 */
using UnityEngine;

public class ReviewRequestContext {

    private const string DEFAULT_TITLE_LOCALIZATION_KEY = "ReviewReminder.Title";
    private const string DEFAULT_MESSAGE_LOCALIZATION_KEY = "ReviewReminder.Message";
    private const string DEFAULT_RATE_LOCALIZATION_KEY = "ReviewReminder.Rate";
    private const string DEFAULT_REMIND_LOCALIZATION_KEY = "ReviewReminder.Remind";
    private const string DEFAULT_DECLINE_LOCALIZATION_KEY = "ReviewReminder.Decline";
    
    /// <summary>
    /// Initializers run when an instance is constructed, so a new context picks up the current
    /// language, and callers may overwrite any field before passing it to ReviewRequestWindow.Show.
    /// </summary>
    public string title = Localization.Get(DEFAULT_TITLE_LOCALIZATION_KEY);
    
    public string message = Localization.Get(DEFAULT_MESSAGE_LOCALIZATION_KEY);
    
    public string rate = Localization.Get(DEFAULT_RATE_LOCALIZATION_KEY);
    
    public string remind = Localization.Get(DEFAULT_REMIND_LOCALIZATION_KEY);
    
    public string decline = Localization.Get(DEFAULT_DECLINE_LOCALIZATION_KEY);
}
