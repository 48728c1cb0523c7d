/*
 * Opens the Tapjoy offer wall when this object receives OnClick.
 */
using UnityEngine;

public class TapjoyButton : MonoBehaviour {
	
	void OnClick()
    {
        TapjoyPlugin.ShowOffers();
    }
}
