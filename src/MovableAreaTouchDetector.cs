/*
 * Turns an NGUI click on this object into a touched event that carries the pointer's world
 * position, flattened to z = 0.
 */
using System;
using UnityEngine;

public class MovableAreaTouchDetector : MonoBehaviour
{
	public event EventHandler<MovableAreaTouchedEventArgs> touched;

	protected virtual void OnTouched(MovableAreaTouchedEventArgs e)
	{
		if (this.touched != null)
		{
			this.touched(this, e);
		}
	}

	private void OnClick()
	{
		// The ray origin from the first UI camera serves as the pointer's world point.
		Vector3 origin = UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition).origin;
		origin.z = 0f;
		OnTouched(new MovableAreaTouchedEventArgs(origin));
	}
}
