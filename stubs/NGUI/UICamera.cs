// Stand-in for NGUI's UICamera (outside code, not served by any registry).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
    public static List<UICamera> list = new List<UICamera>();

    public new Camera camera { get { return GetComponent<Camera>(); } }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
