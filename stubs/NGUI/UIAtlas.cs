// Stand-in for NGUI's UIAtlas and UISpriteData (outside code, not served by any registry).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData {
    public string name = "Sprite";
    public int width, height;
}

// The host registers the sprite names (and sizes) an atlas holds; a replacement atlas answers for it.
public class UIAtlas : MonoBehaviour {
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField] UIAtlas mReplacement;

    public UIAtlas replacement {
        get { return mReplacement; }
        set {
            var rep = value;
            if (rep == this) rep = null;
            mReplacement = rep;
        }
    }

    public Material spriteMaterial {
        get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
        set { if (mReplacement != null) mReplacement.spriteMaterial = value; else material = value; }
    }

    public Texture texture {
        get { var m = spriteMaterial; return m != null ? m.mainTexture : null; }
    }

    public List<UISpriteData> spriteList {
        get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
        set { if (mReplacement != null) mReplacement.spriteList = value; else mSprites = value; }
    }

    public UISpriteData GetSprite(string name) {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var s in spriteList) if (s.name == name) return s;
        return null;
    }

    public List<string> GetListOfSprites() {
        var list = new List<string>();
        foreach (var s in spriteList) list.Add(s.name);
        return list;
    }

    // Host helper: adds sprites by name (size 100x100) and returns the atlas.
    public UIAtlas AddSprites(params string[] names) {
        foreach (var n in names) spriteList.Add(new UISpriteData { name = n, width = 100, height = 100 });
        return this;
    }
}
