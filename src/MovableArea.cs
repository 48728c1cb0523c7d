/*
 * Exposes the bounds of this object's collider and picks random points inside them on the z = 0
 * plane. The tagged finder gives other code this instance and its touch detector.
 */
using System;
using UnityEngine;

public class MovableArea : MonoBehaviour
{
	private Collider _cachedCollider;

	private MovableAreaTouchDetector _touchDetector;

	public static readonly ComponentFinderWithTag<MovableArea> finder = new ComponentFinderWithTag<MovableArea>("MovableArea");

	public MovableAreaTouchDetector touchDetector
	{
		get
		{
			return _touchDetector;
		}
	}

	public Bounds bounds
	{
		get
		{
			return _cachedCollider.bounds;
		}
	}

	public Vector3 GetRandomPoint()
	{
		Bounds bounds = this.bounds;
		// x and y are drawn independently, giving a uniform point over the bounds rectangle.
		float x = UnityEngine.Random.Range(bounds.min.x, this.bounds.max.x);
		Bounds bounds2 = this.bounds;
		float y = UnityEngine.Random.Range(bounds2.min.y, this.bounds.max.y);
		return new Vector3(x, y, 0f);
	}

	private void Awake()
	{
		// The collider is cached here, so bounds works only after Awake.
		_cachedCollider = collider;
		_touchDetector = GetComponent<MovableAreaTouchDetector>();
	}
}
