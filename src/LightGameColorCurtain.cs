/*
 * Fades an NGUI widget's alpha toward a target over fadeTime seconds of real time, so
 * Time.timeScale 0 does not stop it, then runs an optional callback. FadeTo stops any running fade
 * before starting a new one, and SetAlpha deactivates the object whenever alpha is zero or less.
 */
using System;
using System.Collections;
using UnityEngine;

public class LightGameColorCurtain : MonoBehaviour
{
  [SerializeField]
  private float fadeTime;

  // cache
  private UIWidget _widget = null;
  UIWidget Widget
  {
    get
    {
      if (_widget == null) _widget = GetComponent<UIWidget>();
      return _widget;
    }
  }

  public Coroutine FadeIn(Action onFinish = null)
  {
    return FadeTo(1f, onFinish);
  }

  public Coroutine FadeOut(Action onFinish = null)
  {
    return FadeTo(0f, onFinish);
  }

  public Coroutine FadeTo(float alpha, Action onFinish = null)
  {
    // Stops an earlier fade so two coroutines never write the alpha at once; activation follows
    // because an inactive object cannot start a coroutine.
    StopAllCoroutines();
    gameObject.SetActive(true);
    return StartCoroutine(CR_FadeTo(alpha, onFinish));
  }

  IEnumerator CR_FadeTo(float destAlpha, Action onFinish)
  {
    float startAlpha = Widget.color.a;
    float startTime = Time.realtimeSinceStartup;
    yield return null;
    float lerpT = 0;
    while (lerpT < 1f)
    {

      if (fadeTime <= 0f)
      {
        lerpT = 1;
      }
      else
      {
        // Example: fadeTime 0.5 with 0.25 s elapsed gives lerpT 0.5; values past 1 are clamped by
        // Mathf.Lerp.
        lerpT = (Time.realtimeSinceStartup - startTime) / fadeTime;

      }
      SetAlpha(Mathf.Lerp(startAlpha, destAlpha, lerpT));
      // The last step runs on to onFinish, since a curtain deactivated at alpha zero resumes no
      // coroutine.
      if (lerpT < 1f) yield return null;
    }
    if (onFinish != null) onFinish();
    yield break;
  }

  public void SetAlpha(float alpha)
  {
    gameObject.SetActive(alpha > 0);
    Color col = Widget.color;
    col.a = alpha;
    Widget.color = col;
  }
}
