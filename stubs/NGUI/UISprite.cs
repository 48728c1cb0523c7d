// Stand-in for NGUI's UISprite (outside code, not served by any registry).
using UnityEngine;

public class UISprite : UIWidget {
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public UISpriteData GetAtlasSprite() {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    // Sizes the widget to its sprite's size in the atlas.
    public override void MakePixelPerfect() {
        base.MakePixelPerfect();
        var sp = GetAtlasSprite();
        if (sp == null) return;
        width = sp.width;
        height = sp.height;
    }
}
