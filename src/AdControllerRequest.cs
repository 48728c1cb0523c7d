/*
 * Sends a yes/no query to a remote ad-controller endpoint and reports it as a Result value. Create
 * makes a one-off GameObject carrying this component, stores the name, type and version, and hooks
 * finished up to the caller's callback and to destroying the object. The Start coroutine issues
 * the request and maps the outcome to Error, True or False. It then raises finished exactly once,
 * which ends the request's life.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdControllerRequest : MonoBehaviour {
    private string _name;
    private string _type;
    private string _version;
    private bool _start;
    /// <summary>
    /// Until Start completes, this holds the enum default, None.
    /// </summary>
    private Result _result;

    public event EventHandler finished;

    public Result result { get { return _result; } }

    public static AdControllerRequest Create(string name, string type, string version, Action<Result> onFinished)
    {
        var go = new GameObject("Ad Controller Request");
        var r = go.AddComponent<AdControllerRequest>();
        r._name = name;
        r._type = type;
        r._version = version;
        r._start = true;
        r.finished += (sender, e) => {
            var self = (AdControllerRequest)sender;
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
    /// Every path ends in OnFinished, so the callback always runs and the GameObject is always
    /// destroyed once Start has run.
    /// </summary>
    private IEnumerator Start()
    {
        if (!_start) {
            _result = Result.Error;
            OnFinished(EventArgs.Empty);
            yield break;
        }
        var url = string.Format("http://adcontroller.example/wadctrl.php?name={0}&type={1}&version={2}", 
            _name, _type, _version);
        using (var www = new WWW(url)) {
            yield return www;
            var isError = !string.IsNullOrEmpty(www.error);
            if (isError) {
                _result = Result.Error;
                OnFinished(EventArgs.Empty);
                yield break;
            }
            // The reply must be exactly "1" to mean True. For example "1\n", "0" or an empty body
            // all fall through to False.
            if (www.text == "1") {
                _result = Result.True;
                OnFinished(EventArgs.Empty);
                yield break;
            }
            _result = Result.False;
            OnFinished(EventArgs.Empty);
        }
    }

    /// <summary>
    /// None is never assigned here; it only marks a request that has not finished. AdIconsSwitch
    /// treats Error like True.
    /// </summary>
    public enum Result
    {
        None,
        True,
        False,
        Error
    }
}
