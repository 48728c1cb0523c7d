using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Creates dialogs from the prefabs at Resources/Dialogs/<type name> under its own transform,
// at once or queued behind the dialogs already open.
public class DialogManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<DialogManager> finder = new ComponentFinderWithTag<DialogManager>("DialogManager");

    private List<Dialog> _dialogs = new List<Dialog>();
    private Queue<Action> _queue = new Queue<Action>();

    // The newest dialog still open, null when none is.
    public Dialog current
    {
        get
        {
            _dialogs.RemoveAll(d => !d);
            return _dialogs.Count > 0 ? _dialogs[_dialogs.Count - 1] : null;
        }
    }

    public T ShowDialog<T>(Hashtable parameters = null) where T : Component
    {
        var component = (T)Instantiate(Resources.Load("Dialogs/" + typeof(T).Name, typeof(T)));
        component.transform.parent = transform;
        component.transform.localPosition = Vector3.zero;
        component.transform.localScale = Vector3.one;

        var dialog = component.GetComponent<Dialog>();
        dialog.closed += OnDialogClosed;
        _dialogs.Add(dialog);
        return component;
    }

    // Shows the dialog once every dialog open or queued before it has closed, then calls init
    // with it; with none, it shows at once.
    public void QueueDialog<T>(Hashtable parameters, Action<T> init) where T : Component
    {
        _queue.Enqueue(() => {
            var dialog = ShowDialog<T>(parameters);
            if (init != null)
                init(dialog);
        });
        ShowQueued();
    }

    private void ShowQueued()
    {
        while (!current && _queue.Count > 0)
            _queue.Dequeue()();
    }

    private void OnDialogClosed(object sender, EventArgs e)
    {
        _dialogs.Remove((Dialog)sender);
        ShowQueued();
    }
}
