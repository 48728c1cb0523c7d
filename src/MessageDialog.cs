using UnityEngine;

// A dialog that shows a text, closed with its OK button.
public class MessageDialog : MonoBehaviour
{
    public UILabel label;

    public string text
    {
        get { return label.text; }
        set { label.text = value; }
    }
}
