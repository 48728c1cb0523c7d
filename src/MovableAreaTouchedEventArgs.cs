/*
 * Event data carrying the world position where a movable area was touched, set once in the
 * constructor.
 */
using System;
using UnityEngine;

public class MovableAreaTouchedEventArgs : EventArgs
{
	private Vector3 _targetPosition;

	public Vector3 targetPosition
	{
		get
		{
			return _targetPosition;
		}
	}

	public MovableAreaTouchedEventArgs(Vector3 targetPosition)
	{
		_targetPosition = targetPosition;
	}
}
