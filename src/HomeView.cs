/*
 * Drives the home screen. It shows the character's level or MAX, passes exp progress to the
 * ExpBar, toggles background music with a matching On/Off button state and opens the help dialog.
 * Start shows exp without animation, matches the button to the current music setting and plays the
 * main BGM.
 */
using UnityEngine;

public class HomeView : MonoBehaviour
{
	public UILabel levelLabel;

	public ExpBar expBar;

	public StateManager soundButton;

	private static BGMManager bgmManager
	{
		get
		{
			return BGMManager.finder.cached;
		}
	}

	public void RefreshDisplayLevel(bool level = true, bool exp = true, bool withoutExpAnimation = false, bool lapExpBar = false)
	{
		LevelManager levelManager = Character.finder.cached.levelManager;
		if (levelManager.isLevelMax)
		{
			levelLabel.text = "Level MAX";
		}
		else
		{
			levelLabel.text = string.Format("Level {0}", levelManager.level);
		}
		expBar.ChangeProgress(levelManager.expProgress, withoutExpAnimation, lapExpBar);
	}

	public void ShowHelp()
	{
		DialogManager.finder.cached.ShowDialog<HowToPlayDialog>(null);
	}

	public void TurnOnSound()
	{
		bgmManager.SetBGMEnabled(true);
		soundButton.ChangeState("On", null);
	}

	public void TurnOffSound()
	{
		bgmManager.SetBGMEnabled(false);
		soundButton.ChangeState("Off", null);
	}

	private void Start()
	{
		RefreshDisplayLevel(true, true, true);
		// The button shows Off when BGM is disabled and On otherwise.
		soundButton.ChangeState((!bgmManager.GetBGMEnabled()) ? "Off" : "On", null);
		BGMManager.finder.cached.PlayBGM(BGMType.Main);
	}
}
