/*
 * Posts text to a social service; the callback receives a bool result.
 */
using System;

public interface ISocialService {
    void PostText(string text, Action<bool> callback);
}
