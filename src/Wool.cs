/*
 * A spawned wool piece that, from Start, moves along a parabolic curve for 2.4 s and then destroys
 * itself. Its end point is random, 0.1 to 0.4 units left and 1.8 to 2.2 units below the start.
 * iTween drives a value from 0 to 1 linearly and reports it by message name, and each update
 * places the piece on the curve. On spawn it squashes, and unsquashes 0.2 s later.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class Wool : MonoBehaviour
{
    // MARK: - MonoBehaviour
    
    void Awake()
    {
        _cachedTransform = transform;
        // Scheduler created in Awake so Start can already schedule on it.
        _scheduler       = gameObject.AddComponent<EventScheduler>();
    }

    void Start()
    {
        // End point and third argument are drawn once per piece, so each piece takes its own path.
        _curve = new ParabolicCurve(
            _cachedTransform.position,
            _cachedTransform.position + Vector3.right * UnityEngine.Random.Range(-0.4f, -0.1f) + Vector3.up * UnityEngine.Random.Range(-2.2f, -1.8f), 
            UnityEngine.Random.Range(1.0f, 1.2f)
        );
        
        // iTween calls OnTweenUpdate and OnTweenComplete by name, so renaming those methods breaks
        // the motion and the cleanup.
        iTween.ValueTo(
            gameObject,
            new Hashtable {
                { "from",       0.0f                  },
                { "to",         1.0f                  },
                { "time",       2.4f                  },
                { "onupdate",   "OnTweenUpdate"       },
                { "oncomplete", "OnTweenComplete"     },
                { "easeType",   iTween.EaseType.linear }
            }
        );
        
        var squasher = GetComponent<Squasher>();
        squasher.Squash(0.1f);
        // After 0.2 s the squash is undone over 0.5 s.
        _scheduler.ScheduleEvent(() => squasher.Unsquash(0.5f), 0.2f);
    }
    
    
    // MARK: - Private
    
    Transform _cachedTransform;
    EventScheduler _scheduler;
    
    ParabolicCurve _curve;
    
    void OnTweenUpdate(float t)
    {
        // t runs 0 to 1, so the piece starts at its spawn position and ends at the curve's end
        // point.
        _cachedTransform.position = _curve.Evaluate(t);
    }
    
    void OnTweenComplete()
    {
        Destroy(gameObject);
    }
}
