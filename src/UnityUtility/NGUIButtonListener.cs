using UnityEngine;

namespace UnityUtility
{
    /// <summary>
    /// Turns NGUI's press messages into OnButtonReleased when a press is released.
    /// </summary>
    public abstract class NGUIButtonListener : MonoBehaviour
    {
        protected void OnPress(bool pressed)
        {
            if (!pressed)
                OnButtonReleased();
        }

        protected abstract void OnButtonReleased();
    }
}
