/*
 * Looks up a component of type T on the first GameObject carrying a given tag, logging an error
 * when either is missing unless told not to, and can keep the result for reuse until ClearCache.
 */
using UnityEngine;

public class ComponentFinderWithTag<T> where T : Component
{
    private string _tag;
    private T _cached;

	public ComponentFinderWithTag(string tag)
	{
        _tag = tag;
	}

    public T cached
    {
        get
        {
            // The property form always reports errors when the lookup fails.
            return Cached();
        }
    }

    public T Find(bool suppressError = false)
    {
        GameObject gobject = GameObject.FindWithTag(_tag);
        if (!gobject)
        {
            if (!suppressError)
            {
                Debug.LogError(string.Format("Game object with tag `{0}' not found!", _tag));
            }
            return null;
        }

        T component = gobject.GetComponent<T>();
        if (!component)
        {
            if (!suppressError)
            {
                Debug.LogError(string.Format("Game object with tag `{0}' found but no component of type `{1}' in the game object!", _tag, typeof(T)));
            }
            return null;
        }

        return component;
    }

    public T Cached(bool noErrorReporting = false)
    {
        // Unity's overloaded truth test treats a destroyed component as false, so a cached
        // component that has since been destroyed triggers a fresh lookup.
        if (!_cached)
        {
            _cached = Find(noErrorReporting);
        }
        return _cached;
    }

    public void ClearCache()
    {
        _cached = null;
    }
}
