/*
 * Asks a remote ad-controller endpoint for a raw text reply and hands that text to a callback.
 * Create builds a throwaway GameObject holding this component and fills in the query fields. The
 * finished event calls the callback and destroys the object. Start runs as a coroutine on the next
 * frame and fires finished exactly once: with the reply text on success, or null on a network
 * error.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdControllerRapcRequest : MonoBehaviour {
    private string _name;
    private string _type;
    private string _version;
    private bool _start;
    private string _result;

    public event EventHandler finished;

    public string result { get { return _result; } }

    /// <summary>
    /// The callback receives the reply text, or null on failure. The GameObject exists only for the
    /// life of one request.
    /// </summary>
    public static AdControllerRapcRequest Create(string name, string type, string version, Action<string> onFinished)
    {
        var go = new GameObject("Ad Controller Request (RAPC)");
        var r = go.AddComponent<AdControllerRapcRequest>();
        r._name = name;
        r._type = type;
        r._version = version;
        r._start = true;
        // The handler reads the result from the sender, not from r, and the GameObject is
        // destroyed only after onFinished returns.
        r.finished += (sender, e) => {
            var self = (AdControllerRapcRequest)sender;
            onFinished(self.result);
            Destroy(go);
        };
        return r;
    }

    protected virtual void OnFinished(EventArgs e)
    {
        if (finished != null)
            finished(this, e);
    }

    /// <summary>
    /// Unity runs Start as a coroutine because it returns IEnumerator, so the request stays across
    /// frames without blocking.
    /// </summary>
    private IEnumerator Start()
    {
        // Only Create sets _start. A component added any other way reports null right away without
        // sending a request.
        if (!_start) {
            _result = null;
            OnFinished(EventArgs.Empty);
            yield break;
        }
        var url = string.Format(
            "http://adcontroller.example/rapc.php?name={0}&type={1}&version={2}", 
            _name, _type, _version);
        using (var www = new WWW(url)) {
            yield return www;
            // A non-empty error string from WWW counts as failure and gives the same null result
            // as the not-started path.
            var isError = !string.IsNullOrEmpty(www.error);
            if (isError) {
                _result = null;
                OnFinished(EventArgs.Empty);
                yield break;
            }
            // The body is passed on unparsed; callers such as NyankoRapcParser turn it into dice.
            _result = www.text;
            OnFinished(EventArgs.Empty);
        }
    }
}
