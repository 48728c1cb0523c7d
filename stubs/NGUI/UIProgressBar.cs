// Stand-in for NGUI's UIProgressBar (outside code, not served by any registry).
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
    [SerializeField] float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
