/*
 * Keeps at most one of several GameObjects active, the one at index, and deactivates the rest.
 * Awake can gather the children, sorted by name, as targets; Update calls Apply every frame, but
 * Apply does no work until index changes.
 */
using System;
using UnityEngine;
using System.Linq;

public class NarySwitch : MonoBehaviour
{
  public GameObject[] targets;
  public bool useChildrenAsTargets;
  public int index = 0;
  public string initialTargetName = string.Empty;

  private int? _lastIndex = null;

  public GameObject current { get { return targets.ElementAtOrDefault(index); } }

  void Awake()
  {
    if (useChildrenAsTargets)
      targets = (from Transform t in transform select t.gameObject).OrderBy(go => go.name).ToArray();

    if (!string.IsNullOrEmpty(initialTargetName))
      SetTargetByName(initialTargetName);
  }

  void Update()
  {
    Apply();
  }

  public void SetTargetByName(string name)
  {
    // An unknown name gives -1, and Apply then deactivates every target, since current is null.
    index = Array.FindIndex(targets, item => item.name == name);
    Apply();
  }

  public void Apply()
  {
    if (targets == null || targets.Length <= 0)
      return;

    // _lastIndex is null until the first Apply, which forces that first pass.
    if (index == _lastIndex && _lastIndex != null)
      return;

    for (int i = 0; i < index; i++)
      targets[i].SetActive(false);

    for (int i = index+1; i < targets.Length; i++)
      targets[i].SetActive(false);

    if (current != null) current.SetActive(true);
    _lastIndex = index;
  }
}
