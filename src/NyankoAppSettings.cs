/*
 * Supplies this app's concrete settings. Each settings property returns an object built once per
 * instance, and evolution requirements are read from the saved level and the currently chosen
 * ball, tower and litterbox. Fixed values cover the character AI class name, ad controller
 * parameters and debug GUI panels.
 */
using UnityEngine;

public class NyankoAppSettings : AppSettings
{
	//================================================================================
	// Variables(Private)
	//================================================================================
	NyankoLevelSettings _levelSettings = new NyankoLevelSettings();
	NyankoCageItemsSettings _cageItemsSettings = new NyankoCageItemsSettings();
	NyankoFieldSettings _fieldSettings = new NyankoFieldSettings();
	NyankoLoginBonusSettings _loginBonusSettings = new NyankoLoginBonusSettings();
	NyankoAppAssetPathsSettings _assetPathsSettings = new NyankoAppAssetPathsSettings();
	NyankoIAPSettings _iapSettings = new NyankoIAPSettings();
	
	//================================================================================
	// Properties(Overridden)
	//================================================================================
	public override CageItemsSettings cageItemsSettings
	{
		get { return _cageItemsSettings; }
	}

	public override LevelSettings levelSettings
	{
		get { return _levelSettings; }
	}
	
	public override FieldSettings fieldSettings
	{
		get { return _fieldSettings; }
	}
	
	public override LoginBonusSettings loginBonusSettings
	{
		get { return _loginBonusSettings; }
	}

	public override AssetPathsSettings assetPathsSettings
	{
		get { return _assetPathsSettings; }
	}
	
	public override IAPSettings iapSettings
	{
		get { return _iapSettings; }
	}
	
	public override string lineStoreURL
	{
		get { return "http://line.me/S/sticker/1039795"; }
	}
	
	public override string characterAIClassName
	{
		get { return "CatAI"; }
	}

	//================================================================================
	// Actions(Overriden)
	//================================================================================
	public override EvolutionRequirements GetEvolutionRequirements()
	{
		var levelData = DataFinder.Cached<ILevelData>();
		var cageItemsData = DataFinder.Cached<ICageItemsData>();
		// Built fresh on each call, so it reflects the level and item selections at the moment of
		// the call.
		return new CatEvolutionRequirements(
			level         : levelData.level,
			ball          : NyankoCageItems.Ball(cageItemsData).current,
			tower         : NyankoCageItems.Tower(cageItemsData).current,
			litterbox     : NyankoCageItems.Litterbox(cageItemsData).current
		);
	}
	
	/// <summary>
	/// Gives a fixed app name and a null version, and returns true in every case.
	/// </summary>
	public override bool GetAdControllerParameters(out string appName, out string version)
	{
		appName = "afrocat";
		version = null;
		return true;
	}
	
	/// <summary>
	/// Only 'Home' and 'Field' get real panels; any other type gets an empty control.
	/// </summary>
	public override DebugGUI.Control GetDebugGUIControl(string type)
	{
		if (type == "Home")
		{
			return NyankoHomeDebugGUIProvider.GetControl();
		}
		else if (type == "Field")
		{
			return NyankoFieldDebugGUIProvider.GetControl();
		}
		else
			return new DebugGUI.Control(); // Do nothing
	}
}
