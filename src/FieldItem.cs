/*
 * Holds a field item's status and hands its metadata to the animator whenever the status is set.
 * The metadata and sprite properties read through the status and the animator.
 */
using UnityEngine;

public class FieldItem : MonoBehaviour
{
	public StateManager stateManager;

	public FieldItemAnimator animator;

	private FieldItemStatus _status;

	public float timeScale = 1f;

	public FieldItemMetadata metadata
	{
		get
		{
			return _status.metadata;
		}
	}

	public FieldItemStatus status
	{
		get
		{
			return _status;
		}
		set
		{
			_status = value;
			animator.metadata = _status.metadata;
		}
	}

	public UISprite sprite
	{
		get
		{
			return animator.spriteAnimator.Sprite;
		}
	}
}
