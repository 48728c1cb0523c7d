/*
 * Shares text through LINE by opening its message URL with the text URL-escaped. The callback gets
 * true at once because OpenURL reports no outcome, and it must not be null.
 */
using System;
using UnityEngine;

public class LineSocialService : ISocialService {
    
    private const string URL_BASE = "http://line.me/R/msg/text/?";
    
    public void PostText(string text, Action<bool> callback)
    {
        Application.OpenURL(URL_BASE + WWW.EscapeURL(text));
        callback.Invoke(true);
    }
}
