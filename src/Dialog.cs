using System;
using System.Collections;
using UnityEngine;

// The part every dialog shares, on the root of each dialog prefab: the answer, closing and the
// closed event.
public class Dialog : MonoBehaviour
{
    public event EventHandler closed;

    private bool _closing;
    private bool _finished;

    // True once an OK button closed the dialog, false after a cancel button.
    public bool isOK { get; private set; }

    public void Answer(bool ok)
    {
        isOK = ok;
        Close();
    }

    // With animation the dialog shrinks for 0.2 seconds before closing; closing twice does
    // nothing, but a close without animation ends a running animation at once.
    public void Close(bool animation = true)
    {
        if (_finished || (_closing && animation))
            return;

        _closing = true;
        StopAllCoroutines();

        if (animation)
            StartCoroutine(Shrink());
        else
            Finish();
    }

    private IEnumerator Shrink()
    {
        var scale = transform.localScale;
        for (float t = 0.0f; t < 0.2f; t += Time.deltaTime) {
            transform.localScale = scale * (1.0f - t / 0.2f);
            yield return null;
        }
        Finish();
    }

    private void Finish()
    {
        _finished = true;
        Destroy(gameObject);

        if (closed != null)
            closed(this, EventArgs.Empty);
    }
}
