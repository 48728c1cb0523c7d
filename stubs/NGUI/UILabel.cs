// Stand-in for NGUI's UILabel (outside code, not served by any registry).
using UnityEngine;

public class UILabel : UIWidget {
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
