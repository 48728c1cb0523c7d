/*
 * Moves the character along a parabolic arc to a target once its jump animation reaches a given
 * sprite frame. JumpTo stores the target and plays the animation, Update watches for the frame,
 * builds the curve and schedules an iTween value tween on a scheduler clocked by frame count, and
 * the tween callbacks move the transform and clear the state on landing.
 */
using UnityEngine;
using System;

public class CharacterJump : MonoBehaviour {

	Character _character;
	EventScheduler _scheduler;
	Vector3? _targetPosition;
	Action _onFinished;
	/// <summary>
	/// Set once the launch is scheduled, so Update doesn't rebuild the curve on each frame that
	/// sprite stays shown.
	/// </summary>
	bool _jumping;
	ParabolicCurve _curve;

	// From JumpTo until landing, take-off frames included, so an exit then also aborts the jump.
	public bool isJumping { get { return _targetPosition != null; } }

	public void JumpTo(Vector3 targetPosition, Action onFinished = null) {
		// A call during a pending jump is ignored, keeping the first target and callback.
		if (_targetPosition != null) {
			return;
		}
		_targetPosition = targetPosition;
		_onFinished = onFinished;
		_character.animator.PlayAnimation("Jump", 1f);
	}

	public void Abort() {
		iTween.StopByName(gameObject, "jump");
		_scheduler.CancelAllEvents();
		_character.animator.PlayAnimation("Idle", 1f);
		_targetPosition = null;
		_jumping = false;
	}

	// Use this for initialization
	void Awake() {
		_character = GetComponent<Character>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
		_scheduler.time = () => {
			return Time.frameCount;
		};
	}
	
	// Update is called once per frame
	void Update () {
		if (_targetPosition != null && !_jumping
				&& _character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Jump1_3")) {
			// The arc starts where the character stands at take-off, not where it stood when
			// JumpTo was called.
			_curve = new ParabolicCurve(_character.transform.position, _targetPosition.Value, 0.2f);
			iTween.StopByName(gameObject, "jump");
			_scheduler.ScheduleEvent(() => {
				iTween.ValueTo(gameObject, iTween.Hash(
					"name", "jump",
					"from", 0f,
					"to", 1f,
					"time", 0.4f,
					"easetype", iTween.EaseType.easeOutQuad,
					"onupdate", "OnJumpTweenUpdate",
					"oncomplete", "OnJumpTweenComplete"));
			}, 1f);
			_jumping = true;
		}
	}

	void OnJumpTweenUpdate(float t) {
		// t runs from 0 to 1 over 0.4 seconds with ease-out.
		_character.transform.position = _curve.Evaluate(t);
	}

	void OnJumpTweenComplete() {
		// State is cleared before the callback, so the callback can start a new jump.
		_targetPosition = null;
		_jumping = false;
		if (_onFinished != null) {
			_onFinished();
		}
	}
}
