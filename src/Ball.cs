/*
 * A tappable ball that starts at a random point inside a slightly shrunk movable area and is shown
 * and touchable only while the wool count is above zero. Pressing it stops any motion, squashes it
 * and sets the state to Squashed. Releasing it unsquashes it, sets the state to Bouncing, starts a
 * bounce and spawns a touch effect. Moves and bounces are queued on an EventScheduler that counts
 * frames, then driven by iTween callbacks that place and spin the sprite. Every state change
 * raises stateChanged, and CatAI reacts to it.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 냥코 볼.
/// </summary>
[RequireComponent(typeof(Squasher))]
public class Ball : MonoBehaviour {
    /// <summary>
    /// Built with the tag "Ball"; CatAI and CharacterEntangledState reach the ball through its
    /// cached property.
    /// </summary>
    public static readonly ComponentFinderWithTag<Ball> finder = new ComponentFinderWithTag<Ball>("Ball");

    /// <summary>
    /// 볼의 상태가 변경되었을 때 발생.
    /// </summary>
    public event EventHandler stateChanged;

    public UISprite sprite;
    public Collider ballCollider;
    public Transform leftCatLocator;
    public Transform rightCatLocator;
    public Squasher squasher;
    public TweenColor fadeOut;

    private Transform _cachedTransform;
    /// <summary>
    /// While it is locked, OnPress ignores both press and release; CharacterEntangledState locks it
    /// with itself as the key for the length of that state.
    /// </summary>
    private Locker _touchLocker = new Locker();
    private EventScheduler _scheduler;
    /// <summary>
    /// Set in Bounce and cleared by Stop or OnCurveComplete, so a non-null value means a bounce is
    /// under way; LateUpdate and OnCurveUpdate rely on this.
    /// </summary>
    private BounceCurve _curve;
    private BallState _state;

    /// <summary>
    /// 볼의 현재 상태.
    /// </summary>
    public BallState state {
        get {
            return _state;
        }
    }

    /// <summary>
    /// 볼 터치 잠금.
    /// </summary>
    public Locker touchLocker {
        get {
            return _touchLocker;
        }
    }

    private static Character character {
        get {
            return Character.finder.cached;
        }
    }

    /// <summary>
    /// 볼의 상태가 변경되었을 때 호출.
    /// </summary>
    protected virtual void OnStateChanged(EventArgs e) {
        if (stateChanged != null) {
            stateChanged(this, e);
        }
    }

    /// <summary>
    /// 볼이 움직일 수 있는 영역.
    /// </summary>
    private static Bounds ballMovableBounds {
        get {
            Bounds bounds = MovableArea.finder.cached.bounds;
            // Bounds.Expand adds to the size, so negative amounts shrink it: the width loses 0.1
            // (0.05 per side) and the height loses 0.2 (0.1 per side).
            bounds.Expand(new Vector3(-0.1f, -0.2f, 0));
            return bounds;
        }
    }

    /// <summary>
    /// 입력된 방향으로 천천히 공을 이동시킴.
    /// </summary>
    /// <param name="xDirection">이동할 방향. 1은 우, -1은 좌. 그 외의 값은 부호만 고려됨.</param>
    public void SlowMove(int xDirection) {
        Stop();

        // Mathf.Sign returns 1 for zero, so 0 moves right; -5 becomes -1.
        xDirection = (int) Mathf.Sign(xDirection);
        var targetPosition = _cachedTransform.position + new Vector3(0.3f * xDirection, 0, 0);
        // Clamping keeps the step inside the area, e.g. x 1.9 with max.x 2.0 gives 2.2, clamped to
        // 2.0.
        targetPosition.x = Mathf.Clamp(targetPosition.x, ballMovableBounds.min.x, ballMovableBounds.max.x);
        // On this frame-count clock a delay of 1 means the next frame. The Stop above has already
        // cancelled any earlier pending move or bounce.
        _scheduler.ScheduleEvent(() =>
                iTween.MoveTo(gameObject, new Hashtable {
                    { "name", "move" },
                    { "position", targetPosition },
                    { "time", 2f },
                    { "onupdate", "OnMoveSlowlyUpdate" },
                    { "onupdateparams", targetPosition },
                    { "easetype", iTween.EaseType.linear }
                }),
            1f
        );
    }

    /// <summary>
    /// 이동중인 볼 정지.
    /// </summary>
    public void Stop() {
        // Stops every iTween on the object, which covers both the "move" and the "bounce" tweens.
        iTween.Stop(gameObject);
        // A bounce or slow move still waiting for its frame is dropped too.
        _scheduler.CancelAllEvents();
        // Clearing the curve sends LateUpdate back to choosing depth from the character's
        // position.
        _curve = null;
    }

    /// <summary>
    /// 볼 사라지기.
    /// </summary>
    public void FadeOut() {
        // The collider is turned off first so the ball can take no presses while it fades.
        ballCollider.enabled = false;
        fadeOut.enabled = true;
        fadeOut.ResetToBeginning();
        fadeOut.PlayForward();
    }

    private static Vector3 GetRandomPoint(Bounds bounds) {
        Vector3 v = bounds.min;
        return new Vector3(UnityEngine.Random.Range(v.x, bounds.max.x), UnityEngine.Random.Range(bounds.min.y, bounds.max.y), 0);
    }

    private void Awake() {
        _cachedTransform = transform;
        _scheduler = gameObject.AddComponent<EventScheduler>();
        // Scheduler delays on this component count frames, not seconds.
        _scheduler.time = () => Time.frameCount;
    }

    private void Start() {
        transform.position = GetRandomPoint(ballMovableBounds);

		// Without wool the sprite and collider are both off, so the ball is invisible and presses
		// never reach it.
		CountableItem wool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
		if(wool.count > 0) {
			sprite.enabled = true;
			ballCollider.enabled = true;
		}
		else {
			sprite.enabled = false;
			ballCollider.enabled = false;
		}
    }

    private void LateUpdate() {
        // Shifts the squasher down as its y scale shrinks so the bottom stays in place, e.g.
        // height 100 and scale 0.8 give an offset of -10.
        squasher.transform.localPosition = new Vector3(0, sprite.height * -(1 - squasher.transform.localScale.y) / 2, 0);

        // 캐릭터가 볼을 밟지 않으면서 앞에 있으면 볼 뎁스를 낮춰 캐릭터가 볼 뎁스에 포함되도록 함
        if(_curve == null) {
            var characterPosition = character.transform.position;
            const float threshold = 0.085f;
            // Example: ball y 0.5 and character y 0.4 gives 0.4 <= 0.415, so depth 3; character y
            // 0.45 gives depth 6.
            if (characterPosition.y <= _cachedTransform.position.y - threshold) {
                sprite.depth = 3;
            }
            else {
                sprite.depth = 6;
            }
        }
        else {
            // During a bounce the ball always keeps the higher depth.
            sprite.depth = 6;
        }
    }

    /// <summary>
    /// 볼 상태 변경.
    /// </summary>
    private void ChangeState(BallState state) {
        // The state is stored before the event is raised, so handlers such as CatAI read the new
        // value from ball.state.
        _state = state;
        OnStateChanged(EventArgs.Empty);
    }

    private void OnPress(bool pressed) {
        if (_touchLocker.isLocked)
            return;

        if (pressed) {
            // A press in mid-bounce or mid-move halts the ball where it is.
            Stop();
            squasher.Squash(0.1f);
            ChangeState(BallState.Squashed);
        }
        else {
            squasher.Unsquash(0.5f);
            ChangeState(BallState.Bouncing);
            // The Bouncing event fires before the bounce is scheduled, and the bounce itself
            // starts a frame later.
            Bounce();

            // The effect is placed under the first UIRoot and destroyed once its audio clip has
            // played through.
            var effect = (GameObject) Instantiate(Resources.Load("Touch Effect"));
            effect.transform.parent = UIRoot.list[0].transform;
            effect.transform.position = transform.position;
            Destroy(effect, effect.audio.clip.length);
        }
    }

    /// <summary>
    /// 공을 임의의 지점으로 튕겨냄.
    /// </summary>
    private void Bounce() {
        Stop();
        // The curve runs from the current position to a random point in the shrunk area.
        _curve = new BounceCurve(_cachedTransform.position, GetRandomPoint(ballMovableBounds), 0.2f, 2, 0.15f);
        // ValueTo sends t from 0 to 1 linearly over 1 second into OnCurveUpdate, and
        // OnCurveComplete ends the bounce.
        _scheduler.ScheduleEvent(() => iTween.ValueTo(gameObject, new Hashtable {
                { "name", "bounce" },
                { "from", 0f },
                { "to", 1f },
                { "time", 1f },
                { "easetype", iTween.EaseType.linear },
                { "onupdate", "OnCurveUpdate" },
                { "oncomplete", "OnCurveComplete" },
            }),
            1f
        );
    }

    [UsedImplicitly]
    private void OnMoveSlowlyUpdate(Vector3 targetPosition) {
        // The sprite spins at 180 degrees per second, negative when the target is to the right or
        // at the same x.
        float terms = 180;
        if (targetPosition.x >= _cachedTransform.position.x)
            terms *= -1;

        sprite.transform.rotation *= Quaternion.AngleAxis(terms * Time.deltaTime, Vector3.forward);
    }

    [UsedImplicitly]
    private void OnCurveUpdate(float t) {
        // Reads _curve, which is only set while a bounce is under way.
        _cachedTransform.position = _curve.Evaluate(t);

        float terms = 720;

		// threshold
		const float oneDivideThree = 1f/3;
		const float twoDivideThree = 2f/3;
        // The spin slows in steps: 720 degrees per second for t below 1/3, 360 up to 2/3 and 180
        // after that, e.g. t 0.5 gives 360.
        if (t >= oneDivideThree)
            terms *= 0.5f;
        if (t >= twoDivideThree)
            terms *= 0.5f;

        // A rightward bounce spins in the negative direction.
        if (_curve.endPoint.x > _curve.startPoint.x)
            terms *= -1;

        sprite.transform.rotation *= Quaternion.AngleAxis(terms * Time.deltaTime, Vector3.forward);
    }

    [UsedImplicitly]
    private void OnCurveComplete() {
        // Listeners of this Stationary event run before _curve is cleared.
        ChangeState(BallState.Stationary);
        _curve = null;
    }
}
