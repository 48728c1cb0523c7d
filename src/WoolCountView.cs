/*
 * Shows the current wool count as a label such as "12,345m", with grouping from the N0 format. It
 * checks the count every frame and rewrites the text only when the value changes.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using UnityEngine;

public class WoolCountView : MonoBehaviour
{
    public UILabel label;
    
    
    // MARK: - MonoBehaviour
    
    void Awake()
    {
        RefreshDisplay();
    }
    
    void Update()
    {
        RefreshDisplay();
    }
    
    
    // MARK: - Private
    
    int? _lastWoolCount;
    
    void RefreshDisplay()
    {
        var woolItem = DataFinder.Cached<ICountableItemsData>().Wool();
        var newCount = woolItem.count;
        
        // Comparing with the last shown value skips label writes on frames where the count is
        // unchanged.
        if (_lastWoolCount != newCount || _lastWoolCount == null)
        {
            label.text = string.Format("{0:N0}m", newCount);
            _lastWoolCount = newCount;
        }
    }
}
