// What the ball is doing: resting, held down, or bouncing after release.
public enum BallState {
    Stationary,
    Squashed,
    Bouncing
}
