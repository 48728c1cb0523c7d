/*
 * Manages up to three fun objects by the litterbox. On start, the count is rebuilt from the hours
 * since the last cleaning, one per six hours capped at three, and that many objects are shown.
 * Clicking the litterbox removes one, resets the clean time, saves, plays cleaning particles and
 * pays money based on the litterbox.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FunManager : MonoBehaviour
{
	//================================================================================
	// Serialized variables
	//================================================================================
	public NyankoCageItemsManager cageItemsManager;
	public GameObject cleaningParticlesGeneratorPrefab;
	public Transform cleaningParticlesLocator;
	public GameObject fun1;
	public GameObject fun2;
	public GameObject fun3;
	
	//================================================================================
	// Variables(Static)
	//================================================================================
	static AppSettings settings
	{
		get { return AppSettingsManager.cachedSettings; }
	}
	IFunData funData
	{
		get { return DataFinder.Cached<IFunData>(); }
	}	
	ICageItemsData cageItemsData
	{
		get { return DataFinder.Cached<ICageItemsData>(); }
	}
	ICountableItemsData countableItemsData
	{
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}
	IEnumerable<GameObject> funs
	{
		get { yield return fun1; yield return fun2; yield return fun3; }
	}
	
	//================================================================================
	// Actions
	//================================================================================
    public void RefreshDisplayFuns()
	{
		int i = 0;
		foreach (var obj in funs)
		{
			// E.g. a funCount of 2 shows fun1 and fun2 and hides fun3.
			if (i < funData.funCount)
				obj.SetActive(true);
			else
				obj.SetActive(false);
			i++;
		}
	}
	
	public void UpdateFunCountByTime()
	{
		// With no clean time yet, the clock starts now and the stored count is left alone;
		// otherwise e.g. 14 hours gives floor(14/6)=2, and 18 or more hours gives 3.
		if (funData.lastCleanTime == null)
			funData.lastCleanTime = DateTime.UtcNow;
		else
			funData.funCount = Mathf.Min(Mathf.FloorToInt((float)(DateTime.UtcNow - (DateTime)funData.lastCleanTime).TotalHours / 6), 3);
	}
	
	public void CleanFun()
	{
		if (funData.funCount <= 0)
			return;
		funData.funCount--;
		// Resetting the time means a later UpdateFunCountByTime counts only hours since this
		// cleaning, replacing the decremented count.
		funData.lastCleanTime = DateTime.UtcNow;
		
		SaveManager.finder.cached.Save();
		
		RefreshDisplayFuns();
        
		var obj = (GameObject)Instantiate(cleaningParticlesGeneratorPrefab);
		obj.transform.parent = cleaningParticlesLocator;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		
		// Pays twice the current litterbox's number, e.g. 2 * 3 = 6 money, shown at the litterbox.
		int addCash = 2 * NyankoCageItems.Litterboxes(settings)[NyankoCageItems.Litterbox(cageItemsData).current].number;
		countableItemsData.Money().Acquire(addCash);
		SaveManager.finder.cached.Save();
		Character.finder.cached.GetComponent<PPEffectCreator>().CreateEffect(addCash, cageItemsManager.litterbox.transform.position);
	}
	
	//================================================================================
	// Event receivers(OnClick)
	//================================================================================
	public void OnLitterboxClick()
	{
		CleanFun();
	}
	
	//================================================================================
	// Messages
	//================================================================================
    void Start()
    {
        UpdateFunCountByTime();
        RefreshDisplayFuns();
    }
}
