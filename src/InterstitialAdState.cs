/*
 * A state that shows a Google Ads interstitial by activating its GameObject. When the interstitial
 * reports it has finished, the state switches the StateManager to "None", and OnExit deactivates
 * the ad and unhooks the handler.
 */
using UnityEngine;
using System.Collections;
using LightGameFramework.GoogleAds;

public class InterstitialAdState : MonoBehaviour, IState {

    public StateManager stateManager;
    public GoogleAdsInterstitialAd ad;

    public void OnEnter(Hashtable parameters)
    {
        // The handler is attached before activation, so a finish event raised while the ad is
        // being enabled is still caught.
        ad.OnInterstitialFinished += OnInterstitialFinished;
        ad.gameObject.SetActive(true);
    }

    public void OnExit()
    {
        ad.gameObject.SetActive(false);
        ad.OnInterstitialFinished -= OnInterstitialFinished;
    }

    private void OnInterstitialFinished(object sender, System.EventArgs e)
    {
        // Changing state here leads to OnExit, which removes this handler and hides the ad.
        stateManager.ChangeState("None", null);
    }
}
