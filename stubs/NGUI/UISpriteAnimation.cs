// Stand-in for NGUI's UISpriteAnimation (outside code, not served by any registry).
using System.Collections.Generic;
using UnityEngine;

// Plays, at framesPerSecond, the sprites of the atlas whose names start with namePrefix, in name
// order (shorter names first, so "_2" comes before "_10").
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour {
    [SerializeField] int mFPS = 30;
    [SerializeField] string mPrefix = "";
    [SerializeField] bool mLoop = true;

    UISprite mSprite;
    float mDelta;
    int mIndex;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    void Start() {
        RebuildSpriteList();
    }

    void Update() {
        if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        if (rate >= mDelta) return;
        mDelta = mDelta - rate;
        if (++mIndex >= mSpriteNames.Count) {
            mIndex = 0;
            mActive = mLoop;
        }
        if (mActive) ShowFrame();
    }

    public void RebuildSpriteList() {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (var name in mSprite.atlas.GetListOfSprites())
            if (string.IsNullOrEmpty(mPrefix) || name.StartsWith(mPrefix)) mSpriteNames.Add(name);
        mSpriteNames.Sort((a, b) => a.Length != b.Length ? a.Length - b.Length : string.CompareOrdinal(a, b));
    }

    void ShowFrame() {
        mSprite.spriteName = mSpriteNames[mIndex];
        mSprite.MakePixelPerfect();
    }
}
