/*
 * Runs the UI screens as children of this object. Each ShowView destroys the current children,
 * instantiates a view prefab as a child and, if it has a view controller, forwards its finish
 * event to an optional callback. When the splash finishes, the curtain fades in, OnSplashDidFinish
 * fires, the main menu shows and the curtain fades out a frame later. Button methods raise the
 * pause, unpause, quit and new-game events, and results pass the score to the result view.
 */
using System;
using UnityEngine;
using UnityUtility;

public class LightGameUIController : SingletonMonoBehaviour<LightGameUIController>
{
  [SerializeField]
  private GameObject splash;
  [SerializeField]
  private GameObject mainMenu;
  [SerializeField]
  private GameObject resultScreen;

  [SerializeField]
  private LightGameColorCurtain colorCurtain;


  #region Callback declrations NO EDIT
  event Action onSplashDidFinish;
  event Action onStartNewGameButtonPressed;
  event Action onQuitButtonPressed;
  event Action onUnpauseButtonPressed;
  event Action onPauseButtonPressed;
  #endregion
  #region publilc event property NO EDIT
  public event Action OnSplashDidFinish { add { onSplashDidFinish += value; } remove { onSplashDidFinish -= value; } }
  public event Action OnStartNewGameButtonPressed { add { onStartNewGameButtonPressed += value; } remove { onStartNewGameButtonPressed -= value; } }
  public event Action OnQuitButtonPressed { add { onQuitButtonPressed += value; } remove { onQuitButtonPressed -= value; } }
  public event Action OnUnpauseButtonPressed { add { onUnpauseButtonPressed += value; } remove { onUnpauseButtonPressed -= value; } }
  public event Action OnPauseButtonPressed { add { onPauseButtonPressed += value; } remove { onPauseButtonPressed -= value; } }
  #endregion

  #region NO EDIT
  public void ShowSplash()
  {
    // Curtain is made clear first so the splash is visible and the later FadeIn starts from zero.
    colorCurtain.SetAlpha(0f);
    ShowView(splash, SplashDidFinish);
  }

  void SplashDidFinish(LightGameViewControllerBase vc)
  {
    colorCurtain.FadeIn(() =>
    {
      if (onSplashDidFinish != null) onSplashDidFinish();
      ShowMainMenu();
      WaitAFrame(() =>
      {
        colorCurtain.FadeOut();
      });
    });
  }
  public void ShowMainMenu()
  {
    ShowView(mainMenu, null);
  }

  public void ShowResults(double score, string format)
  {
    GameObject resultVC = ShowView(resultScreen, null);
    ResultViewController rvc = resultVC.GetComponent<ResultViewController>();
    rvc.SetScore(score, format);
  }
  #endregion
  #region View Controller management
  /// <summary>ビューコントローラーを表示を表示し, childにする</summary>
  /// <returns>ビューコントローラーのGameObject</returns>
  /// <param name="prefab">表示したいプレハブ</param>
  GameObject ShowView(GameObject prefab, Action<LightGameViewControllerBase> onFinish)
  {
    // Clearing first keeps one view at a time; Destroy takes effect at the end of the frame, so
    // old children still exist during this call.
    ClearUI();
    // call delegate with either custom delegate or empty
    Action<LightGameViewControllerBase> finishAction = (finishedVC) =>
    {

      // Wrapping allows a null onFinish; when the prefab is missing it is called with null right
      // away.
      if (onFinish != null) onFinish(finishedVC);
    };

    if (prefab == null)
    {
      Debug.LogError("View wasn't defined", this);
      finishAction(null);
      return null;
    }

    GameObject instantiatedView = Instantiate(prefab) as GameObject;
    // Parented here so ClearUI later removes it, and it persists across scene loads along with
    // this object.
    instantiatedView.transform.parent = transform;
    instantiatedView.transform.Reset();
    LightGameViewControllerBase viewControllerBase = instantiatedView.GetComponent<LightGameViewControllerBase>();
    if (viewControllerBase != null)
    {
      viewControllerBase.OnViewFinish += finishAction;
    }



    return instantiatedView;
  }

  void ClearUI()
  {
    // Only direct children are enumerated; destroying inside the loop works because Destroy is
    // deferred to the end of the frame.
    foreach (Transform child in transform)
    {
      if (child != transform)
      {
        Destroy(child.gameObject);
      }
    }
  }
  #endregion
  #region NO EDIT
  public void PauseGame()
  {
    onPauseButtonPressed.SafeInvoke();
  }
  public void UnpauseGame()
  {
    onUnpauseButtonPressed.SafeInvoke();
  }
  public void QuitGame()
  {
    onQuitButtonPressed.SafeInvoke();
  }

  public void StartNewGame()
  {
    // Views are removed before the new-game event so gameplay starts with no menu shown.
    ClearUI();
    onStartNewGameButtonPressed.SafeInvoke();
  }
  #endregion
  #region Utility
  void WaitAFrame(Action onFinish)
  {
    StartCoroutine(CR_WaitAFrame(onFinish));
  }

  System.Collections.IEnumerator CR_WaitAFrame(Action onFinish)
  {
    yield return null;
    if (onFinish != null) onFinish();
  }
  #endregion
}
