using UnityEngine;

// Points at an object: shown, it moves onto the target every frame, with the offset in its
// parent's space (UI units); its children are the visible arrow.
public class TutorialArrow : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<TutorialArrow> finder = new ComponentFinderWithTag<TutorialArrow>("TutorialArrow");

    private Transform _target;
    private Vector3 _offset;

    // The target is the active object with that tag, or else with that name; none hides the arrow.
    public void ShowWithSnap(string tagOrName, Vector3 offset = default(Vector3))
    {
        var target = GameObject.FindWithTag(tagOrName);
        if (!target)
            target = GameObject.Find(tagOrName);

        if (target)
            ShowWithSnap(target.transform, offset);
        else
            Hide();
    }

    public void ShowWithSnap(Transform target, Vector3 offset = default(Vector3))
    {
        _target = target;
        _offset = offset;
        SetVisible(true);
        Snap();
    }

    public void Hide()
    {
        _target = null;
        SetVisible(false);
    }

    private void Awake()
    {
        Hide();
    }

    private void LateUpdate()
    {
        if (_target)
            Snap();
        else
            Hide();
    }

    private void Snap()
    {
        transform.position = _target.position;
        transform.localPosition += _offset;
    }

    private void SetVisible(bool visible)
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(visible);
    }
}
