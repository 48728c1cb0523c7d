/// <summary>
/// The cat game's assets live under Resources/Nyanko App.
/// </summary>
public class NyankoAppAssetPathsSettings : AssetPathsSettings
{
	public override string root
	{
		get { return "Nyanko App"; }
	}
}
