// Stand-in for NGUI's UIWidget (outside code, not served by any registry).
using UnityEngine;

public class UIWidget : MonoBehaviour {
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }

    // There is no draw-call batching here, so no panel is needed to draw the widget.
    public void CreatePanel() { }

    public virtual void MakePixelPerfect() {
        var t = transform;
        var p = t.localPosition;
        t.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}
