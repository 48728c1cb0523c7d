/*
 * Event arguments holding one LevelUpDialog, set once in the constructor and exposed read-only.
 */
using System;

public class AllLevelUpDialogsClosedEventArgs : EventArgs
{
	private LevelUpDialog _lastModal;

	public LevelUpDialog lastModal
	{
		get
		{
			return _lastModal;
		}
	}

	public AllLevelUpDialogsClosedEventArgs(LevelUpDialog lastModal)
	{
		_lastModal = lastModal;
	}
}
