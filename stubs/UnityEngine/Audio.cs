// Stand-in for Unity's AudioSource, AudioClip and AudioListener (engine, not served by any registry): no sound, only play state.
namespace UnityEngine {
    public class AudioClip : Object {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        bool _playing;
        float _startTime;

        // A clip that is not looping stops by itself once its length has passed.
        public bool isPlaying {
            get { return _playing && (loop || clip == null || Time.time - _startTime < clip.length); }
        }

        public void Play() {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop() {
            _playing = false;
        }

        void OnEnable() {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() {
            Stop();
        }
    }

    public static class AudioListener {
        public static float volume = 1f;
        public static bool pause;
    }
}
