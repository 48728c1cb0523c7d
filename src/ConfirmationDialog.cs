using UnityEngine;

// A dialog that asks a question; isOK tells, once it has closed, whether OK or cancel closed it.
public class ConfirmationDialog : MonoBehaviour
{
    public UILabel label;

    public Dialog dialog { get { return GetComponent<Dialog>(); } }

    public string text
    {
        get { return label.text; }
        set { label.text = value; }
    }

    public bool isOK { get { return dialog.isOK; } }
}
