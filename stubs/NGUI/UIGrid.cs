// Stand-in for NGUI's UIGrid (outside code, not served by any registry).
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() {
        Reposition();
    }

    void Update() {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    // Lays the children out in cells, row by row (or column by column), starting at the origin and
    // going right and down.
    public void Reposition() {
        int x = 0, y = 0;
        foreach (Transform t in transform) {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) {
                x = 0;
                ++y;
            }
        }
    }
}
