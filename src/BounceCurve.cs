/*
 * Moves a point from start to end in a chain of parabolic hops, each covering a geometrically
 * shrinking share of the distance, with its height scaled by the same factor. CurveFunction finds
 * the hop that contains t and passes it to ParabolicCurve.CurveFunction with a local t, while
 * Evaluate forwards the stored fields to it.
 */
using UnityEngine;

public class BounceCurve
{
    private Vector3 _startPoint;
    private Vector3 _endPoint;
    private float _height;
    private int _bounceCount;
    private float _bounciness;

    public BounceCurve(Vector3 startPoint, Vector3 endPoint, float height, int bounceCount, float bounciness)
    {
        _startPoint = startPoint;
        _endPoint = endPoint;
        _height = height;
        _bounceCount = bounceCount;
        _bounciness = bounciness;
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

    public int bounceCount
    {
        get { return _bounceCount; }
        set { _bounceCount = value; }
    }

    public float bounciness
    {
        get { return _bounciness; }
        set { _bounciness = value; }
    }

    public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, float height, int bounceCount, float bounciness, float t)
    {
        // Geometric sum 1 + b + ... + b^(n-1): bounciness 0.5 with 3 bounces gives 1.75, so the
        // hops cover 1/1.75, 0.5/1.75 and 0.25/1.75 of the distance.
        var multiplierSum = (Mathf.Pow(bounciness, bounceCount) - 1) / (bounciness - 1);
        var endPosition = 0f;
        var startPosition = endPosition;
        var endTime = endPosition;
        var startTime = endPosition;

        for (int i = 0; i < bounceCount; ++i)
        {
            var multiplier = Mathf.Pow(bounciness, i);
            startTime = endTime;
            // Each hop gets an equal 1/bounceCount slot of t, however short the hop is.
            endTime += 1f / bounceCount;
            startPosition = endPosition;
            endPosition += multiplier / multiplierSum;
            if (t <= endTime)
            {
                var realStartPoint = Vector3.Lerp(startPoint, endPoint, startPosition);
                var realEndPoint = Vector3.Lerp(startPoint, endPoint, endPosition);

                // The first hop leaves from startPoint's height, and every hop lands at
                // endPoint.y.
                if (i <= 0)
                {
                    realEndPoint.y = endPoint.y;
                }
                else
                {
                    realStartPoint.y = endPoint.y;
                    realEndPoint.y = endPoint.y;
                }

                var interval = 1f / bounceCount;
                // With 3 bounces, t = 0.5 falls in the slot 1/3..2/3 and gives a local t of 0.5,
                // the apex of a hop whose height is height × bounciness.
                var normalizedT = (t - startTime) / interval;
                return ParabolicCurve.CurveFunction(realStartPoint, realEndPoint, height * multiplier, normalizedT);
            }
        }

        // Reached only when t is past the end of the last slot, and yields Vector3.zero rather
        // than endPoint.
        return default(Vector3);
    }

    public Vector3 Evaluate(float t)
    {
        return CurveFunction(_startPoint, _endPoint, _height, _bounceCount, _bounciness, t);
    }
}
