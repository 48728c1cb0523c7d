using UnityEngine;

// The help shown from the home screen; its pages are in the prefab.
public class HowToPlayDialog : MonoBehaviour
{
}
