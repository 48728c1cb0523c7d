/*
 * A state in which yarn matching the current ball item is attached to the character's sprite and
 * the Entangled animation plays. After 2 units on the scheduler it switches back to Idle. Ball
 * touches stay locked for the whole state. OnExit undoes each step of OnEnter.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 캐릭터의 `얽힘' 상태.
/// </summary>
public class CharacterEntangledState : MonoBehaviour, IState {
    private EventScheduler _scheduler;
    private GameObject _yarn;

    private static Character character {
        get {
            return Character.finder.cached;
        }
    }

    private static Ball ball {
        get {
            return Ball.finder.cached;
        }
    }

    public void OnEnter(Hashtable parameters) {
        // Locked with this state as the key, and unlocked with the same key in OnExit.
        ball.touchLocker.Lock(this);
        _yarn = (GameObject) Instantiate(Resources.Load("Nyanko App/Entangled Yarn", typeof(GameObject)));
        _yarn.transform.parent = character.animator.spriteAnimator.Sprite.transform;
        _yarn.transform.localPosition = new Vector3(-15, 108, 0);
        _yarn.transform.localScale = Vector3.one;
		// The yarn sprite is named after the currently selected ball cage item.
		_yarn.GetComponentInChildren<UISprite>().spriteName = NyankoCageItems.Ball(DataFinder.Cached<ICageItemsData>()).current;

        character.animator.PlayAnimation("Entangled");
        // Switching to Idle leads to OnExit, which removes the yarn and unlocks the ball.
        _scheduler.ScheduleEvent(() => {
            character.ai.stateManager.ChangeState("Idle");
        }, 2f);
    }

    public void OnExit() {
        // Cancelling the pending change stops it from firing in a later state when this one is
        // left some other way.
        _scheduler.CancelAllEvents();
        character.animator.PlayAnimation("Idle");
        Destroy(_yarn);
        ball.touchLocker.Unlock(this);
    }

    private void Awake() {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
}
