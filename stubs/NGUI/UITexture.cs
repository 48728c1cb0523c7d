// Stand-in for NGUI's UITexture (outside code, not served by any registry).
using UnityEngine;

public class UITexture : UIWidget {
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    public Texture mainTexture {
        get { return mTexture != null ? mTexture : mMat != null ? mMat.mainTexture : null; }
        set { mTexture = value; }
    }

    public Material material { get { return mMat; } set { mMat = value; } }
}
