/*
 * A social service that can also post text together with a Texture2D image.
 */
using System;
using UnityEngine;

public interface ISocialServiceWithImageSupport : ISocialService {
    void PostTextWithImage(string text, Texture2D image, Action<bool> callback);
}
