/*
 * IsImplemented is only a null check, and as an extension method it can be called on a null
 * service.
 */
using UnityEngine;

public static class SocialServiceExtension {

	public static bool IsImplemented(this ISocialService service)
	{
		return (service != null);
	}
}
