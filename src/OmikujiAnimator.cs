/*
 * Plays a fortune-draw animation, then reveals one result object and signals completion. Start
 * wraps the Play coroutine in one published observable so that two delayed subscribers share a
 * single run. 0.8 s after the coroutine finishes, the result matching resultType is shown, and one
 * frame later the backdrop sprite is disabled; 2.8 s after it finishes, Done emits once and
 * completes. Play lifts and spins target, shakes shakingTarget with a sound at each peak, then
 * slides bar in.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using RxTween;

public class OmikujiAnimator : MonoBehaviour
{
    public OmikujiResultType resultType = OmikujiResultType.Cat;
    public GameObject shakeSound;
    public Transform target;
    public Transform shakingTarget;
    public Transform bar;
    public GameObject backdrop;
    public GameObject resultVerGood;
    public GameObject resultGood;
    public GameObject resultBad;
    public GameObject resultCat;
    
    Subject<Unit> done;
    /// <summary>
    /// Created lazily, so if nobody ever reads Done the subject stays null and the completion
    /// handler below has nothing to notify.
    /// </summary>
    public IObservable<Unit> Done { get { return done ?? (done = new Subject<Unit>()); } }
    
    
    // MARK: - MonoBehaviour
    
    void Start()
    {
        // Publish makes the stream connectable: the subscriptions below do not start the
        // coroutine, only Connect does, so Play runs once rather than once per subscriber.
        var subscription = Observable.ToObservable(Play()).Publish();
        
        // The work is in the completion handler; Delay shifts completion by 0.8 s too, and any
        // emitted value is ignored.
        subscription.Delay(TimeSpan.FromSeconds(0.8)).Subscribe(_ => {}, () => {
            // A resultType outside these four values shows no result object.
            if (resultType == OmikujiResultType.VeryGood)
                resultVerGood.SetActive(true);
            else if (resultType == OmikujiResultType.Good)
                resultGood.SetActive(true);
            else if (resultType == OmikujiResultType.Bad)
                resultBad.SetActive(true);
            else if (resultType == OmikujiResultType.Cat)
                resultCat.SetActive(true);
            
            // The backdrop is hidden one frame after the result object is activated rather than in
            // the same frame.
            Observable.NextFrame().Subscribe(_ => backdrop.GetComponent<UISprite>().enabled = false).AddTo(this);
        }).AddTo(this);
        
        subscription.Delay(TimeSpan.FromSeconds(2.8)).Subscribe(_ => {}, () => {
            if (done != null)
            {
                done.OnNext(Unit.Default);
                done.OnCompleted();
            }
        }).AddTo(this);
        
        // Connect comes after both subscriptions so neither misses the completion; AddTo ties the
        // run to this object's lifetime.
        subscription.Connect().AddTo(this);
    }
    
    
    // MARK: - Private
    
    IEnumerator Play()
    {
        // One-second pause before any motion starts.
        yield return new WaitForSeconds(1.0f);
        
        var moveTween = target.TweenableLocalPositionY().ToLerpTween();
        moveTween.To       = 400.0f;
        moveTween.Duration = 0.8f;
        moveTween.EasingCurve = EasingCurves.QuadraticOut;
        moveTween.StartImmediately();
        
        // The function maps progress t to an angle, so Z is -110 degrees at t = 0.5 and ends at
        // -220.
        var rotationTween = target.TweenableLocalRotationEulerZ().ToTween(t => t * -220.0f);
        rotationTween.Duration = 0.8f;
        rotationTween.EasingCurve = EasingCurves.QuadraticOut;
        rotationTween.StartImmediately();
        
        // Shared trigger that fires once both the lift and the spin are done; the shake and the
        // bar delay both hang off it.
        var shakingTrigger = Observable.WhenAll(moveTween.Done, rotationTween.Done).AsUnitObservable();
        // sin(8.5πt) has five peaks for t in 0..1, at t = (0.5 + 2k) / 8.5, the last at t = 1, so
        // the shake ends at +100 rather than back at rest.
        var shakingTween = shakingTarget.TweenableLocalPositionY().ToTween(t => Mathf.Sin(8.5f * Mathf.PI * t) * 100.0f);
        shakingTween.Delay = shakingTrigger;
        shakingTween.Duration = 2.0f;
        
        // Mapping to a boolean, then DistinctUntilChanged and Where(x => x), fires only on each
        // rising edge past 0.9, one sound per peak instead of one per frame above it.
        shakingTween.Updated
            .Select(e => e.Value / 100.0f >= 0.9f)  // Value range: (-100, 100)
            .DistinctUntilChanged()
            .Where(x => x)
            .Subscribe(e => {
                var go = GameObject.Instantiate(shakeSound) as GameObject;
                // The spawned sound object lives exactly as long as its clip.
                GameObject.Destroy(go, go.audio.clip.length);
            });
        
        var barTween = bar.TweenableLocalPositionY().ToLerpTween();
        barTween.To       = 200.0f;
        barTween.Duration = 0.3f;
        barTween.EasingCurve = EasingCurves.QuadraticOut;
        // The bar starts 1.9 s after the trigger, 0.1 s before the 2.0 s shake ends, and finishes
        // 0.2 s after it.
        barTween.Delay = shakingTrigger.Delay(TimeSpan.FromSeconds(1.9));
        
        // Play completes only when the bar tween is done; that completion drives both delays in
        // Start.
        yield return barTween.Done.StartAsCoroutine();
    }
}
