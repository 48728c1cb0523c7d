/*
 * Wraps an ad behind a two-step gate. Initialize runs once and hands off to the subclass's
 * InitializeCore, and the subclass later calls SetReady. Show reaches ShowCore only when both have
 * happened; otherwise it logs and returns an empty observable.
 */
using UnityEngine;
using System;
using UniRx;

public abstract class AdBase : MonoBehaviour, IAd {
    ReactiveProperty<bool> isReady;
    protected abstract void InitializeCore();
    protected abstract IObservable<object> ShowCore();

    public IReadOnlyReactiveProperty<bool> IsReady { get { return isReady; } }

    public void Initialize() {
        if(isInitialized) {
            throw new System.InvalidOperationException("The ad is already initialized.");
        }
        Debug.Log("init " + GetType(), this);
        isInitialized = true;
        InitializeCore();
    }
    
    public IObservable<object> Show() {
        if(!isInitialized) {
            Debug.LogError(GetType() + " is yet initialized", this);
            return Observable.Empty<object>();
        }
        if(!isReady.Value) {
            Debug.LogWarning(GetType() +" is not ready", this);
            return Observable.Empty<object>();
        }
        Debug.Log("show " + GetType(), this);
        return ShowCore();
    }

    protected void Awake() {
        // isReady is created in Awake and tied to this component's lifetime through AddTo, so
        // IsReady, Show and SetReady depend on Awake having run first.
        isReady = new ReactiveProperty<bool>(false).AddTo(this);
        OnAwake();
    }

    protected virtual void OnAwake() {

    }

    protected void SetReady() {
        isReady.Value = true;
    }

    bool isInitialized;
}
