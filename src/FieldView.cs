/*
 * On Awake, instantiates the Field Background prefab from Resources as a child of this object.
 */
using UnityEngine;

public class FieldView : MonoBehaviour
{
	private void Awake()
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Field Background", typeof(GameObject)));
		gameObject.transform.parent = base.transform;
		// Reparenting keeps the world scale, so the local scale is reset to one.
		gameObject.transform.localScale = Vector3.one;
	}
}
