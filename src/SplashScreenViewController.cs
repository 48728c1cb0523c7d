/*
 * Splash view that waits delay seconds after Start and then asks to close through CloseView.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenViewController : LightGameViewControllerBase {

    [SerializeField]
    private float delay = 5.0f;

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(delay);
        CloseView();
	}
}
