/*
 * Keeps a placeholder icon sprite visible in the editor and hides it in player builds.
 */
using UnityEngine;

public class DummyNendIcon : MonoBehaviour {
    public UISprite sprite;

    private void Reset()
    {
        sprite = GetComponent<UISprite>();
    }

    private void Awake()
    {
        if (!Application.isEditor)
            this.sprite.enabled = false;
    }
}
