using UnityEngine;

// An OK or cancel button of a dialog: a click answers the dialog, which closes it.
public class DialogButton : MonoBehaviour
{
    public Dialog dialog;
    public bool ok = true;

    private void OnClick()
    {
        dialog.Answer(ok);
    }
}
