/*
 * Base for views that ask to close by raising OnViewFinish with themselves as the argument; with
 * no subscriber the request is only logged.
 */
using System;
using UnityEngine;

public class LightGameViewControllerBase : MonoBehaviour {

	public event Action<LightGameViewControllerBase> OnViewFinish;
    public void CloseView()
    {
        if (OnViewFinish != null)
        {
            OnViewFinish(this);
        }else
        {
            Debug.Log("I want to close, but nobody is listening ;_;", this);
        }
    }

}
