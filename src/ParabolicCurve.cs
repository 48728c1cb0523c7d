/*
 * Moves a point linearly from start to end while lifting y by a parabola that is zero at both ends
 * and equals height at the middle; Evaluate forwards the stored fields to the static function.
 */
using UnityEngine;

public class ParabolicCurve
{
    private Vector3 _startPoint;
    private Vector3 _endPoint;
    private float _height;

    public ParabolicCurve(Vector3 startPoint, Vector3 endPoint, float height)
    {
        _startPoint = startPoint;
        _endPoint = endPoint;
        _height = height;
    }

    public Vector3 startPoint
    {
        get { return _startPoint; }
        set { _startPoint = value; }
    }

    public Vector3 endPoint
    {
        get { return _endPoint; }
        set { _endPoint = value; }
    }

    public float height
    {
        get { return _height; }
        set { _height = value; }
    }

    public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, float height, float t)
    {
        var position = Vector3.Lerp(startPoint, endPoint, t);
        // Maps t from 0..1 to -1..1, so 1 - x² is 0 at the ends and 1 at t = 0.5; t = 0.25 gives
        // 0.75 × height.
        var normalizedT = t * 2 - 1;
        position.y += (1 - normalizedT * normalizedT) * height;
        return position;
    }

    public Vector3 Evaluate(float t)
    {
        return CurveFunction(_startPoint, _endPoint, _height, t);
    }
}
