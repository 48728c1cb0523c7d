/*
 * Acts as an IAd that forwards to a single concrete ad chosen later by a subclass through SetAd.
 * Awake creates the reactive state and waits for the ad to be set. At that point it registers the
 * ad as the IAd service, mirrors the ad's first ready signal into IsReady, and applies
 * autoInitialize and autoShow. Initialize and Show work before an ad exists: Initialize is
 * deferred until the ad arrives, and Show returns an empty observable.
 */
using UnityEngine;
using UniRx;
using System.Linq;
using UniArchives;
using System;

public abstract class AdServiceContainer : ServiceContainerBehaviour, IAd {
    public bool autoInitialize;
    public bool autoShow;

    private ReactiveProperty<bool> isReady;
    private ReactiveProperty<IAd> ad;
    private bool isInitialized;

    public IReadOnlyReactiveProperty<bool> IsReady { get { return isReady; } }

    /// <summary>
    /// The flag makes repeated calls harmless. The ad's own Initialize runs at most once, when the
    /// ad first becomes non-null.
    /// </summary>
    public virtual void Initialize()
    {
        if (isInitialized)
            return;
        isInitialized = true;
        ad.Where(x => x != null).Take(1).Subscribe(x => {
            x.Initialize();
        }).AddTo(this);
    }

    public virtual IObservable<object> Show()
    {
        if (ad.Value == null)
            return Observable.Empty<object>();
        return ad.Value.Show();
    }

    /// <summary>
    /// Only one ad per container. A second call throws InvalidOperationException, which is why the
    /// subclasses pick their ad inside a Take(1) subscription.
    /// </summary>
    protected void SetAd(IAd ad)
    {
        if (this.ad.Value != null)
            throw new System.InvalidOperationException();
        this.ad.Value = ad;
    }

	protected void Awake ()
	{
        // Both properties and the subscriptions below are tied to this component's lifetime
        // through AddTo(this).
        isReady = new ReactiveProperty<bool>(false).AddTo(this);
        ad = new ReactiveProperty<IAd>(null).AddTo(this);
        // isReady only ever switches from false to true: Take(1) listens for the ad's first ready
        // value and nothing turns it back off.
        ad.Where(x => x != null).Take(1).Subscribe(x => {
            x.IsReady.Where(y => y).Take(1).Subscribe(_ => {
                isReady.Value = true;
                if (autoShow)
                    Show();
            }).AddTo(this);
            AddService(typeof(IAd), x);
            if (autoInitialize)
                Initialize();
        }).AddTo(this);
        // OnAwake runs after the ad property exists, so subclasses may call SetAd from it without
        // hitting a null field.
        OnAwake();
	}

    protected virtual void OnAwake()
    {
    }
}
