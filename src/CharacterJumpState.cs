/*
 * Moves the character between the ground (floor 0) and tower floors. OnEnter reads "targetFloor".
 * A target of 0 jumps straight to the first jump point. From the ground, the character walks at
 * triple speed to the nearest jump point and then jumps to floor 1. Otherwise it steps one floor
 * toward the target. Each landing records the floor and then either schedules the next jump after
 * 0.2 or switches to Idle or Tower. OnExit aborts any walk or jump, resets the walk speed and
 * cancels pending events.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Linq;

/// <summary>
/// 캐릭터 점프 상태. 
/// </summary>
public class CharacterJumpState : MonoBehaviour, IState
{
    private CharacterJump _jump;
    private CharacterFloorLocation _floorLocation;
    private EventScheduler _scheduler;
    /// <summary>
    /// Sorted by object name; index 0 is where every jump to floor 0 lands.
    /// </summary>
    private Vector3[] _jumpPoints;
    private int _targetFloor;

	private static Character character {
        get {
            return Character.finder.cached;
        }
    }

	private static Tower tower {
        get {
            return Tower.finder.cached;
        }
    }

    public void OnEnter(Hashtable parameters)
    {
        _targetFloor = (int) parameters["targetFloor"];
        // Going down to the ground skips the floors in between, e.g. floor 3 jumps straight to
        // floor 0 and then enters Idle.
        if (_targetFloor == 0) {
            NextJump(0);
        }
        else if (_floorLocation.current <= 0) {
            Vector3 nearestJumpPoint = NearestJumpPoint();
            character.walk.timeScale = 3;
            character.walk.WalkTo(nearestJumpPoint, OnCharacterStop);
        }
        else if (_floorLocation.current < _targetFloor) {
            NextJump(_floorLocation.current + 1);
        }
        else if (_floorLocation.current > _targetFloor) {
            NextJump(_floorLocation.current - 1);
        }
    }

    public void OnExit()
    {
        if(character.walk.isWalking) {
			character.walk.Abort();
		}
		character.walk.timeScale = 1;
        if(_jump.isJumping) {
			_jump.Abort();
		}
		// The next floor's jump queued during the pause between floors would fire in another state.
		_scheduler.CancelAllEvents();
    }

	private Vector3 NearestJumpPoint() {
		// Squared distances give the same order as real distances without a square root.
		float[] distances = Array.ConvertAll(_jumpPoints, point => (character.transform.position - point).sqrMagnitude);
		Vector3[] points = (Vector3[]) _jumpPoints.Clone();
		// Sorts the clone by distance, so points[0] is the nearest and _jumpPoints keeps its name
		// order.
		Array.Sort(distances, points);
        return points[0];
    }

    private void Awake() {
        _jump = character.GetComponent<CharacterJump>();
        _floorLocation = character.GetComponent<CharacterFloorLocation>();
        _scheduler = gameObject.AddComponent<EventScheduler>();
		// Jump points are looked up once, so the tagged objects must exist at Awake.
		_jumpPoints = GameObject.FindGameObjectsWithTag("JumpPoint").OrderBy(go => go.name).Select(go => go.transform.position).ToArray();
    }

    /// <summary>
    /// 위치에 정지하면 호출.
    /// </summary>
    private void OnCharacterStop() {
        // Reached after the walk to the jump point; from the ground (0) this jumps to floor 1.
        NextJump(_floorLocation.current + 1);
    }

    private void NextJump(int floor){
		// Floor n above 0 maps to floorPoints[n - 1], e.g. floor 1 uses floorPoints[0].
		Vector3 targetPoint = (floor == 0)? _jumpPoints[0] : tower.floorPoints[floor - 1].position;
        // The character faces the target, and an equal x faces left.
        if(targetPoint.x <= character.transform.position.x) {
			character.flip.SetLeft();
		}
		else {
			character.flip.SetRight();
		}
        _jump.JumpTo(targetPoint, () => {
			// The floor is recorded only on landing, so an aborted jump leaves the previous floor.
			_floorLocation.current = floor;
			if(_floorLocation.current < _targetFloor) {
				// Example: target 3 from floor 1 jumps to 2, waits 0.2, jumps to 3, lands and
				// enters Tower.
				_scheduler.ScheduleEvent(() => {
					NextJump(_floorLocation.current + 1);
				}, 0.2f);
			}			
			else if(_floorLocation.current > _targetFloor) {
				_scheduler.ScheduleEvent(() => {
					NextJump(_floorLocation.current - 1);
				}, 0.2f);
			}
			else if(_targetFloor == 0) {
				character.ai.stateManager.ChangeState("Idle");
			}
			else {
				character.ai.stateManager.ChangeState("Tower");
			}
		});
		// The jump sound plays 0.4 after takeoff unless the state exits first.
		_scheduler.ScheduleEvent(() => {
			GameObject jump = (GameObject) Instantiate(Resources.Load("SE/Jump Sound", typeof(GameObject)));
			Destroy(jump, jump.audio.clip.length);
		}, 0.4f);
	}
}
