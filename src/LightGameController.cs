/*
 * Boots the game by keeping itself and the UI controller alive across scene loads and showing the
 * splash. When the splash finishes, it loads the gameplay scene additively and wires UI button
 * events to the gameplay controller. It also routes the game-finish event back to the results
 * screen. The UI controller must already exist, as Awake looks it up.
 */
using UnityEngine;
using UnityUtility;

public class LightGameController : SingletonMonoBehaviour<LightGameController>
{
  [SerializeField]
  private string gameSceneName;

  LightGameGameplayController gameplayController = null;
  LightGameUIController uiController = null;

  private void Awake()
  {
    uiController = FindObjectOfType<LightGameUIController>();
    DontDestroyOnLoad(gameObject);
    DontDestroyOnLoad(uiController.gameObject);
  }

  void Start()
  {
    uiController.OnSplashDidFinish += LoadGameScene;
    uiController.ShowSplash();
  }

  void LoadGameScene()
  {
    StartCoroutine(CR_LoadGameScene());
  }

  System.Collections.IEnumerator CR_LoadGameScene()
  {
    Application.LoadLevelAdditive(gameSceneName);
    // Waits a frame so the additively loaded scene's objects exist before the lookup.
    yield return null;
    gameplayController = FindObjectOfType<LightGameGameplayController>();
    DontDestroyOnLoad(gameplayController.gameObject);
    
    SetEvents();
  }
  void SetEvents()
  {
    uiController.OnPauseButtonPressed += gameplayController.PauseGame;
    uiController.OnUnpauseButtonPressed += gameplayController.UnpauseGame;
    uiController.OnStartNewGameButtonPressed += gameplayController.StartNewGame;
    uiController.OnQuitButtonPressed += gameplayController.QuitGame;

    gameplayController.OnGameFinish += uiController.ShowResults;
  }
}
