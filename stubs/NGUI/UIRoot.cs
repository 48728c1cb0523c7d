// Stand-in for NGUI's UIRoot (outside code, not served by any registry).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour {
    public static List<UIRoot> list = new List<UIRoot>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
