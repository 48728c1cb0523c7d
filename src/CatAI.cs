/*
 * Drives the cat's state machine from input. Awake puts the character at a random point in the
 * movable area and creates the state manager from a prefab, listening to its changes. Start enters
 * Idle and subscribes to movable-area touches and ball state changes, and OnDestroy removes those
 * subscriptions. Presses on the cat, touches on the area and ball states are mapped to named
 * states. Jump, Tower and Entangled block some of these inputs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 고양이 캐릭터의 인공지능.
/// </summary>
[RequireComponent(typeof(Character), typeof(CharacterFloorLocation))]
public class CatAI : MonoBehaviour, ICharacterAI {
	private Character _character;
	private CharacterFloorLocation _floorLocation;
	private StateManager _stateManager;
	private EventScheduler _scheduler;
	private LonelyTimer _lonelyTimer;
	/// <summary>
	/// Set when Walk is entered, then passed as "pp" to the next Touched state and cleared, so only
	/// the first touch after a walk carries true.
	/// </summary>
	private bool _touchPP;

	public StateManager stateManager {
		get {
			return _stateManager;
		}
	}

	private static Vector3 GetRandomPoint(Bounds bounds) {
		Vector3 v = bounds.min;
		return new Vector3(UnityEngine.Random.Range(v.x, bounds.max.x), UnityEngine.Random.Range(bounds.min.y, bounds.max.y), 0);
	}

	private void Awake() {
		_character = GetComponent<Character>();
		_character.transform.position = GetRandomPoint(MovableArea.finder.cached.bounds);
		_floorLocation = _character.GetComponent<CharacterFloorLocation>();

		_stateManager = (StateManager) Instantiate(Resources.Load("Nyanko App/Cat States", typeof(StateManager)));
		_stateManager.transform.parent = transform;
		_stateManager.transform.localScale = Vector3.one;
		// The handler is attached before Start enters Idle, so that first transition is seen.
		_stateManager.stateChanged += OnStateChanged;

        _scheduler = gameObject.AddComponent<EventScheduler>();
        // The LonelyTimer lives on the instantiated state prefab, not on the cat.
        _lonelyTimer = _stateManager.GetComponent<LonelyTimer>();
    }

    private void Start()
    {
        _character.animator.character = CharacterManager.finder.cached.current;

        _stateManager.ChangeState("Idle");
        MovableArea.finder.cached.touchDetector.touched += OnMovableAreaTouched;
		Ball.finder.cached.stateChanged += OnBallStateChanged;
    }

	private void OnDestroy() {
		// Detaches from the same cached movable area and ball that Start subscribed to.
		MovableArea.finder.cached.touchDetector.touched -= OnMovableAreaTouched;
		Ball.finder.cached.stateChanged -= OnBallStateChanged;
	}

    /// <param name="sender">이벤트 발생자</param>
    private void OnStateChanged(object sender, StateChangedEventArgs e) {
        // Entering any other state restarts the lonely timer, e.g. Touched or Play restart it
        // while Walk or Squash do not.
        if(e.to != "Idle" && e.to != "Walk" && e.to != "Lonely" && e.to != "Squash") {
			_lonelyTimer.Restart();
		}
		if (e.to == "Walk") {
			_touchPP = true;
		}
    }

    private void OnPress(bool pressed)
    {
        // Both press and release are ignored in these three states.
        if(_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Tower" ||
            _stateManager.currentStateName == "Entangled") {
            return;
        }
        if (pressed) {
            _stateManager.ChangeState("Squash");
        }
        else if (_lonelyTimer.isLonely)
        {
            // Releasing while lonely gives Delighted in place of a Touched state, and _touchPP is
            // kept for later.
            _stateManager.ChangeState("Delighted");
		}
		else {
			_stateManager.ChangeState("Touched", new Hashtable { { "pp", _touchPP } });
			_touchPP = false;
		}
    }

	/// <param name="sender">이벤트 발생자</param>
    private void OnMovableAreaTouched(object sender, MovableAreaTouchedEventArgs e) {
        // Tower does not block area touches. Off the ground the cat first jumps down to floor 0,
        // and the touched point is dropped.
        if(_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Entangled") {
			return;
		}
		if (_floorLocation.current == 0) {
			_stateManager.ChangeState("Walk", new Hashtable {
                { "targetPosition", e.targetPosition }
            });
		}
		else {
			_stateManager.ChangeState("Jump", new Hashtable {
				{ "targetFloor", 0 }
			});
		}
    }

    private void OnBallStateChanged(object sender, EventArgs e) {
        // While jumping or in the tower, the ball's squash and bounce do not change the cat's
        // state.
        if(_stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Tower") {
			return;
		}
        Ball ball = (Ball) sender;
        
        if (ball.state == BallState.Squashed)
        {
			_stateManager.ChangeState("Sitting");
		}
		else if(ball.state == BallState.Bouncing) {
			// Play comes only after a 0.6 delay on this scheduler.
			_scheduler.ScheduleEvent(() => {
				_stateManager.ChangeState("Play");
			}, 0.6f);
		}
    }
}
