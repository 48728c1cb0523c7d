/*
 * Moves the character toward a target at speed × timeScale units per second while playing the walk
 * animation at timeScale. Stop plays idle and then runs the onStop callback; Abort plays idle and
 * drops the callback.
 */
using System;
using UnityEngine;

public class CharacterWalk : MonoBehaviour {

	public float speed = 0.2f;
	public float timeScale = 1;

	Character _character;

	public bool isWalking { get { return _targetPos != null; } }

	Vector3? _targetPos;
	Action _onStop;

	public void WalkTo(Vector3 position, Action onStop = null) {
		_targetPos = position;
		_onStop = onStop;
		_character.animator.PlayAnimation(CharacterMetadata.AnimationWalk, timeScale);
	}

	public void ChangeTarget(Vector3 position) {
		if (isWalking) {
			_targetPos = position;
		}
	}

	public void Stop() {
		_character.animator.PlayAnimation(CharacterMetadata.AnimationIdle);
		_targetPos = null;
		// Clearing before invoking lets onStop start a new walk without its new callback being
		// wiped.
		var onStop = _onStop;
		_onStop = null;
		if (onStop != null) {
			onStop();
		}
	}

	public void Abort() {
		_character.animator.PlayAnimation(CharacterMetadata.AnimationIdle);
		_targetPos = null;
		_onStop = null;
	}

	void Awake() {
		_character = GetComponent<Character>();
	}

	void Update() {
		if (isWalking) {
			Vector3 currentPos = _character.transform.position;
			float dist = speed * timeScale * Time.deltaTime;
			_character.transform.position = Vector3.MoveTowards(currentPos, _targetPos.Value, dist);
			// Uses the position from before this frame's move, so arrival is detected on the
			// following frame.
			if (Vector3.Distance(currentPos, _targetPos.Value) <= 0.005f) {
				Stop();
			}
		}
	}
}
