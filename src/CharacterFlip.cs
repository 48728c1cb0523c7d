/*
 * Faces the character left or right by mirroring this transform's x scale. The direction is set
 * directly by SetLeft or SetRight, or each frame from the way the watched character moved.
 */
using UnityEngine;

public class CharacterFlip : MonoBehaviour {

	public Transform character;

	Transform _cachedTransform;
	public Transform cachedTransform { get { return _cachedTransform; } }

	Vector3 _lastPosition;
	int _frameLastChanged;

	public void SetLeft() {
		_cachedTransform.localScale = new Vector3(1, 1, 1);
		_frameLastChanged = Time.frameCount;
	}

	public void SetRight() {
		_cachedTransform.localScale = new Vector3(-1, 1, 1);
		_frameLastChanged = Time.frameCount;
	}

	void Awake() {
		_cachedTransform = transform;
	}

	void Start() {
		_lastPosition = character.transform.position;
	}

	void Update() {
		if (character.transform.position != _lastPosition) {
			// Flip the character if the character is moving
			if (Time.frameCount > _frameLastChanged) {
				if (character.transform.position.x <= _lastPosition.x) {
					SetLeft();
				} else {
					SetRight();
				}
			}
			_lastPosition = character.transform.position;
		}
	}
}
