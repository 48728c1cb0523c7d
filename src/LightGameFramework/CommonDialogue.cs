/*
 * Shows a one-button message dialog, either from ready text or by first resolving title, message
 * and button keys through Localization.
 */
namespace LightGameFramework
{
  public static class CommonDialogue
  {
    public static void ShowPreLocalisedMessage(string localisedTitle, string localisedMessage, string localisedButton)
    {
      AndroidMessage.Create(localisedTitle, localisedMessage, localisedButton);
    }

    public static void ShowMessageWithKey(string titleKey, string messageKey, string buttonKey)
    {
      ShowPreLocalisedMessage(Localization.Get(titleKey), Localization.Get(messageKey), Localization.Get(buttonKey));
    }
  }
}
