using System;
using System.Collections;

/// <summary>
/// The placed and owned items of one cage item type, kept in the save dictionary it was created
/// from. The default item counts as owned.
/// </summary>
public class CageItemType
{
    private IDictionary _data;
    private string _defaultId;

    public CageItemType(IDictionary data, string defaultId)
    {
        _data = data;
        _defaultId = defaultId;
    }

    public string current
    {
        get { return Convert.ToString(_data.Fetch("current", () => _defaultId)); }
        set { _data["current"] = value; }
    }

    IList owned
    {
        get { return (IList)_data.SetDefault("owned", () => new ArrayList()); }
    }

    public bool IsItemOwned(string id)
    {
        return id == _defaultId || owned.Contains(id);
    }

    public void MakeItemAsOwned(string id)
    {
        if (!IsItemOwned(id))
            owned.Add(id);
    }
}
