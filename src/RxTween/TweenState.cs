/*
 * The stages of a tween: not yet started, running, then done.
 */
namespace RxTween {
    public enum TweenState {
        NotStarted,
        Running,
        Done,
    }
}
