/*
 * Abstract base for a game's gameplay: subclasses implement starting and quitting, pause sets
 * timeScale to 0 and unpause to 1, and OnGameOver raises the finish event that the boot controller
 * routes to the results screen.
 */
using System;
using UnityEngine;
using UnityUtility;

public abstract class LightGameGameplayController : SingletonMonoBehaviour<LightGameGameplayController>
{
  public abstract void StartNewGame();
  public abstract void QuitGame();

  event Action<double, string> onGameFinish;
    public event Action<double, string> OnGameFinish { add { onGameFinish += value; } remove { onGameFinish -= value; } }

  public virtual void PauseGame()
    {
        Time.timeScale = 0;
    }

  public virtual void UnpauseGame()
    {
        Time.timeScale = 1;
        
    }

  protected virtual void Start()
  {
    if (Debug.isDebugBuild)
    {
      LightGameController lc = FindObjectOfType<LightGameController>();//存在していなければNew GameのUIが表示されない。
      // In debug builds without the boot controller, a game starts directly so this scene can be
      // played alone.
      if (lc == null)
      {
        StartNewGame();
      }
    }
  }
  
  protected void OnGameOver(float score, string format="{0}")
  {
    if(onGameFinish!=null)onGameFinish(score, format);
  }
}
