/*
 * Shows this object only when the ad controller reports the reward as True or Error, checked once
 * in Awake.
 */
using UnityEngine;

public class SNSLabel : MonoBehaviour
{
    void Awake()
    {
        var isOpen = AdControllerChecker.finder.cached.snsReward == AdControllerRequest.Result.True || AdControllerChecker.finder.cached.snsReward == AdControllerRequest.Result.Error;
        gameObject.SetActive(isOpen);
    }
}
