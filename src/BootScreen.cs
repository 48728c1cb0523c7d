/*
 * Caps the frame rate at 60, adds an event scheduler whose clock counts rendered frames, and
 * starts the tutorial when the scene starts.
 */
using UnityEngine;

public class BootScreen : MonoBehaviour
{
    EventScheduler _scheduler;

    void Awake()
    {
        Application.targetFrameRate = 60;
        _scheduler = gameObject.AddComponent<EventScheduler>();
        _scheduler.time = () => { return Time.frameCount; };
    }
    
    void Start()
    {
       GameObject.Find("Tutorial Manager").GetComponent<TutorialManager>().StartTutorial();
    }
}
