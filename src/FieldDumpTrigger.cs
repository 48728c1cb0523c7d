/*
 * Makes the Field on the same object dump its items whenever the save manager starts saving, and
 * again just before the Field screen is destroyed.
 */
using UnityEngine;

public class FieldDumpTrigger : MonoBehaviour
{
	private Field _field;

	private void Awake()
	{
		_field = GetComponent<Field>();
	}

	private void Start()
	{
		SaveManager finder = SaveManager.finder.cached;
		finder.saving += OnSaving;
		ScreenManager screenManager = ScreenManager.finder.cached;
		screenManager.GetState("Field").beforeScreenDestroy += OnBeforeScreenViewDestroy;
	}

	private void OnDestroy()
	{
		// Each manager is looked up and checked for existence before unsubscribing, since either
		// one may already be destroyed at this point.
		SaveManager cached = SaveManager.finder.Cached(true);
		if ((bool)(Object)cached)
		{
			SaveManager.finder.cached.saving -= OnSaving;
		}
		ScreenManager cached2 = ScreenManager.finder.Cached(true);
		if ((bool)(Object)cached2)
		{
			ScreenManager.finder.cached.GetState("Field").beforeScreenDestroy -= OnBeforeScreenViewDestroy;
		}
	}

	private void OnSaving(object sender, System.EventArgs e)
	{
		_field.DumpItems();
	}

	private void OnBeforeScreenViewDestroy(object sender, System.EventArgs e)
	{
		_field.DumpItems();
	}
}
