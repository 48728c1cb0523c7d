/*
 * Lazily loads a settings asset named after T from a Resources folder and caches it separately for
 * each T.
 */
using UnityEngine;

public class SettingsObjectBase<T> : ScriptableObject where T: ScriptableObject{

    private static T instance;

	public static string Name { get { return typeof(T).Name; } }

	public static T Instance
	{
		get
		{
			if(instance == null)
            {
                // If no asset loads, the cache stays null and the load is tried again on the next
                // access.
                instance = Resources.Load(Name) as T;
            }
			return instance;
		}
	}
}
