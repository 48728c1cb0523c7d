/*
 * Shows a review request window when the ad controller check reports the reward as True or Error.
 * The first time the user rates, it grants three boosters and saves. It remembers, for each bundle
 * version, that the user rated or declined, and ShowIfFirstTime skips users already marked for the
 * current version.
 */
using System.Text;
using UnityEngine;

public class ReviewRequestWithReward : MonoBehaviour
{
    public static ComponentFinderWithTag<ReviewRequestWithReward> finder =
        new ComponentFinderWithTag<ReviewRequestWithReward>("ReviewRequest");

    private static string reviewedKey {
        get {
            // The key includes the bundle version, so the flag starts unset again for each new
            // version.
            return string.Format("reviewed@{0}", BundleVersion.bundleVersion);
        }
    }

    public static bool reviewed {
        get {
            // Stored as the text of a bool; with nothing saved, the default "False" parses to
            // false.
            return bool.Parse(PlayerPrefs.GetString(reviewedKey, bool.FalseString));
        }
        set {
            PlayerPrefs.SetString(reviewedKey, value.ToString());
        }
    }

    public void ShowAlways()
    {
        // Error is treated the same as True; any other result returns without showing anything.
        switch (AdControllerChecker.finder.cached.snsReward) {
            case AdControllerRequest.Result.True:
            case AdControllerRequest.Result.Error:
                if (ReviewRequestWindow.isOpen) return;

                var reviewRequestContext = new ReviewRequestContext {
                    title = Localization.Get("REVIEW_REQUEST_TITLE"),
                    message = Localization.Get("REVIEW_REQUEST_MESSAGE"),
                    rate = Localization.Get("REVIEW_REQUEST_RATE_BUTTON_TEXT"),
                    remind = Localization.Get("REVIEW_REQUEST_LATER_BUTTON_TEXT"),
                    decline = Localization.Get("REVIEW_REQUEST_NEVER_BUTTON_TEXT")
                };

                ReviewRequestWindow.Show(reviewRequestContext, response => {
                    // The flag is checked when the user responds, not when the window opens, so
                    // the reward is granted only once per version even if the window was shown
                    // more than once.
                    if (!reviewed) {
                        if (response == ReviewRequestWindow.UserResponse.Rated) {
                            // Reward the user, only when they first decide to rate us
                            DataFinder.Cached<ICountableItemsData>().Booster().Acquire(3);

                            // Saved right away so the booster grant is written to disk.
                            SaveManager.finder.cached.Save();

                            // Tell the user about the reward
                            var dialog = DialogManager.finder.cached.ShowDialog<MessageDialog>(null);
                            dialog.text = Localization.Get("REVIEW_REQUEST_REWARD_MESSAGE");
                        }

                        if (response == ReviewRequestWindow.UserResponse.Rated || response == ReviewRequestWindow.UserResponse.Never) {
                            // User has rated or declined, so never ask them for the rest of this version
                            reviewed = true;
                        }
                    }
                });
                break;
        }
    }

    public bool ShowIfFirstTime()
    {
        // Returns true even when ShowAlways then shows nothing because of the ad controller
        // result.
        if (reviewed) return false;

        ShowAlways();
        return true;
    }
}
