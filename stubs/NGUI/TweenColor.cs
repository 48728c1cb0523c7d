// Stand-in for NGUI's TweenColor (outside code, not served by any registry).
using System;
using UnityEngine;

// Tweens the color of the UIWidget on its object from `from` to `to` over `duration` seconds while
// enabled, then disables itself and calls onFinished.
public class TweenColor : MonoBehaviour {
    public Color from = Color.white;
    public Color to = Color.white;
    public float duration = 1f;
    public float delay;
    public Action onFinished;

    float mFactor;
    float mAmountPerDelta = 1f;
    float mDelayLeft = -1f;

    public Color value {
        get { var w = GetComponent<UIWidget>(); return w != null ? w.color : Color.clear; }
        set { var w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    public void PlayForward() { Play(true); }

    public void Play(bool forward) {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
    }

    public void ResetToBeginning() {
        mDelayLeft = -1f;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    public void Sample(float factor) {
        value = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
            from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }

    void Update() {
        if (mDelayLeft < 0f) mDelayLeft = delay;
        if (mDelayLeft > 0f) {
            mDelayLeft -= Time.deltaTime;
            if (mDelayLeft > 0f) return;
        }
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mAmountPerDelta;
        bool done = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if (!done) return;
        mDelayLeft = -1f;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}
