/*
 * Hides a nend icon while DialogManager has a current dialog and shows it again once none is
 * current, checking every frame in LateUpdate.
 */
using UnityEngine;
using NendUnityPlugin.AD;

public class HideNendIconBehindDialog : MonoBehaviour {
    public NendAdIcon nendAdIcon;

    private bool _hidden;

    private void Reset()
    {
        nendAdIcon = GetComponent<NendAdIcon>();
    }

    private void LateUpdate()
    {
        // _hidden limits the Hide and Show calls to the frames where the dialog state changes,
        // instead of calling them every frame.
        if (DialogManager.finder.cached.current && !_hidden) {
            nendAdIcon.Hide();
            _hidden = true;
        }
        else if (!DialogManager.finder.cached.current && _hidden) {
            nendAdIcon.Show();
            _hidden = false;
        }
    }
}
