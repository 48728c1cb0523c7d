/*
 * Uses the i-mobile text popup ad as its only ad, set during Awake without remote dice.
 */
using UnityEngine;

public class TextPopupAdServices : AdServiceContainer {
    public ImobileTextPopupAd imobileTextPopupAd;

    protected override void OnAwake()
    {
        SetAd(imobileTextPopupAd);
    }
}
