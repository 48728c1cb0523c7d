/*
 * A tweenable whose value can also be read back; Value is redeclared with a getter.
 */
namespace RxTween {
    public interface IReadableTweenable<T> : ITweenable<T> {
        new T Value { get; set; }
    }
}
