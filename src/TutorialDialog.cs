using UnityEngine;

// The text of a tutorial step: message.key is a localization key, shown localized.
public class TutorialDialog : MonoBehaviour
{
    public UILocalize message;

    public Dialog dialog { get { return GetComponent<Dialog>(); } }
}
